#!/bin/bash
# Starts the server under Xvfb with what it needs from stubs/: the licence stand-ins
# (stubs/Validate) are built next to it; the web application stand-in (stubs/WebApplication) runs
# at the WebPort of the server's settings, with the scheduler's tasks of
# stubs/WebApplication/Tasks.txt, until the server ends; so do the LED engine stand-in
# (stubs/LEDEngine) and the terminal stand-in (stubs/Terminal, on port 5006) that the LED plug-in
# sends to. Builds first (dotnet build does only what is needed).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RendaDex.sln -v q -nologo
export MONO_IOMAP=all
# The register dialog's file dialogs open on the desktop folder, as on Windows.
mkdir -p "$HOME/Desktop"
port=$(sed -n 's:.*<WebPort>\(.*\)</WebPort>.*:\1:p' RendaDex.Media.Server/ServerSetting.xml)
mono stubs/WebApplication/bin/Debug/net48/WebApplication.exe "$port" stubs/WebApplication/Tasks.txt &
web=$!
mono stubs/LEDEngine/bin/Debug/net48/LEDEngine.exe &
engine=$!
mono stubs/Terminal/bin/Debug/net48/Terminal.exe 5006 &
terminal=$!
trap 'kill $web $engine $terminal' EXIT
xvfb-run -a mono RendaDex.Media.Server/bin/Debug/net48/RendaDex.Media.Server.exe
