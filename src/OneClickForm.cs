/*
 * Declares a Windows Forms window class that adds nothing to the base Form.
 */
using System.Windows.Forms;

class OneClickForm : Form
{
}
