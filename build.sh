#!/bin/bash
# Builds every part and runs all the tests on a clean checkout. Installs what is missing
# (Mono, Xvfb, MariaDB, xsp4), then builds the solution and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v mysqld >/dev/null || need+=(mariadb-server)
command -v xsp4 >/dev/null || need+=(mono-xsp4)
if [ ${#need[@]} -gt 0 ]; then
  $SUDO apt-get update
  $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

export MONO_IOMAP=all
dotnet build RendaDex.sln
xvfb-run -a dotnet test tests/RendaDex.Tests.csproj --no-build
