#!/usr/bin/env bash
# Builds the program, then runs it as a user does, with a fresh XDG_DATA_HOME for its crash logs.
cd "$(dirname "$0")/.." && dotnet build src -v q -nologo || exit 1
exe=src/bin/Debug/net48/OneClick.exe passed=0 failed=0
check() { if eval "$2"; then passed=$((passed+1)); else failed=$((failed+1)); echo "FAILED: $1"; fi; }

export XDG_DATA_HOME=$(mktemp -d)
timeout 10 xvfb-run -a mono $exe; rc=$?
check "main window stays open" '[ $rc = 124 ] && ! ls $XDG_DATA_HOME/vibecoding-codex/logs/crash-* 2>/dev/null'

export XDG_DATA_HOME=$(mktemp -d)
for i in 1 2; do DISPLAY= faketime '2026-01-01 00:00:00' mono $exe; done
check "failed starts in one second both stay in the crash log" '[ "$(grep -c "Could not open display" $XDG_DATA_HOME/vibecoding-codex/logs/crash-20260101-000000.log)" = 2 ]'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
