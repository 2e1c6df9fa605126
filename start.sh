#!/bin/bash
# Starts the server under Xvfb with what it needs from stubs/: the licence stand-ins
# (stubs/Validate) are built next to it, and stubs/ is on PATH for host programs. Builds first
# (dotnet build does only what is needed).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build RendaDex.sln -v q -nologo
export MONO_IOMAP=all PATH="$PWD/stubs:$PATH"
exec xvfb-run -a mono 011_RendaDexMediaServer/bin/Debug/net48/RendaDex.Media.Server.exe
