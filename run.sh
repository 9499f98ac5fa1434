#!/usr/bin/env bash
# Start command: installs the default data files, starts the web stand-in (stubs/WebServer) as the
# program's HTTP proxy, and runs the ticker under Mono (in Xvfb when there is no display).
set -e
here=$(cd "$(dirname "$0")" && pwd)
app=$here/WindowsApplication1/bin/Debug/net48
web=$here/stubs/WebServer/bin/Debug/net48/WebServer.exe
[ -f "$app/WindowsApplication1.exe" ] && [ -f "$web" ] || dotnet build "$here/Ticker.slnx"

# The data folder Form1 uses under MONO_IOMAP=all, and the Run key that Windows always has.
data=$HOME/.config/DraveZa/EliteTicker
mkdir -p "$data" "$HOME/.mono/registry/CurrentUser/software/microsoft/windows/currentversion/run"
for f in config.xml symbols.xml news.xml; do
    [ -f "$data/$f" ] || cp "$app/$f" "$data/"
done

port=${TICKER_WEB_PORT:-8642}
mono "$web" "$port" "$here/stubs/WebServer/data" &
web_pid=$!
trap 'kill $web_pid 2>/dev/null' EXIT

export MONO_IOMAP=all http_proxy=http://127.0.0.1:$port
if [ -n "$DISPLAY" ]; then
    mono "$app/WindowsApplication1.exe"
else
    xvfb-run -a -s "-screen 0 1280x1024x24" mono "$app/WindowsApplication1.exe"
fi
