/*
 * Starts the WinForms app and routes every failure it catches (startup exceptions, UI-thread
 * exceptions and unhandled AppDomain exceptions) to one reporter. The reporter writes the
 * exception to a timestamped log under local app data, then shows an error box naming that file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

static class Program
{
    [STAThread]
    static void Main()
    {
        try
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, so it comes ahead of the form.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs args)
            {
                ShowStartupFailure(args.Exception);
            };
            AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs args)
            {
                // A non-Exception object becomes null here and is logged as the generic message.
                ShowStartupFailure(args.ExceptionObject as Exception);
            };
            Application.Run(new OneClickForm());
        }
        catch (Exception ex)
        {
            ShowStartupFailure(ex);
        }
    }

    static void ShowStartupFailure(Exception ex)
    {
        try
        {
            // Any failure while logging or showing the box is swallowed, so reporting never throws
            // again.
            string logPath = WriteCrashLog(ex);
            MessageBox.Show("VibeCodingCodex 启动失败。\n\n请把下面的日志文件发给客服排查：\n" + logPath,
                            "VibeCodingCodex", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch { }
    }

    static string WriteCrashLog(Exception ex)
    {
        string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                  "vibecoding-codex", "logs");
        Directory.CreateDirectory(dir);
        // Second-resolution timestamp: two failures in the same second are appended to one file.
        string path = Path.Combine(dir, "crash-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".log");
        // AppendAllText creates the file when it is absent.
        File.AppendAllText(path, (ex == null ? "Unknown startup failure." : ex.ToString()) + Environment.NewLine, Encoding.UTF8);
        return path;
    }
}
