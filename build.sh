#!/bin/bash
# Builds every part and runs all the tests on a clean checkout. Installs what is missing
# (Mono, Xvfb, MariaDB), then builds the solution and runs the tests under Mono and Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo

need=()
command -v mono >/dev/null || need+=(mono-complete)
command -v xvfb-run >/dev/null || need+=(xvfb)
command -v mysqld >/dev/null || need+=(mariadb-server)
if [ ${#need[@]} -gt 0 ]; then
  $SUDO apt-get update
  $SUDO env DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi

export MONO_IOMAP=all
dotnet build RendaDex.sln

# The database: start MariaDB, make the user that DbHelper's ConnectionString setting names, then
# drop the database and load the schema afresh, so that each run starts clean.
connection=$(sed -n 's/.*key="ConnectionString" value="\([^"]*\)".*/\1/p' RendaDex.DBUtility/RendaDex.DBUtility.dll.config)
setting() { tr ';' '\n' <<<"$connection" | sed -n "s/^$1=//Ip"; }
database=$(setting database) user=$(setting 'user id') password=$(setting password)
# The DAOs' SQL was written for MySQL on Windows, where table names and aliases are not case-sensitive.
conf=/etc/mysql/mariadb.conf.d/60-rendadex.cnf
if [ ! -f $conf ]; then
  printf '[mysqld]\nlower_case_table_names=1\n' | $SUDO tee $conf >/dev/null
  $SUDO service mariadb stop >/dev/null 2>&1 || true
fi
# The server is started without the caller's other descriptors, so it keeps no lock they hold.
$SUDO service mariadb status >/dev/null || $SUDO service mariadb start 3>&- 4>&- 5>&- 6>&- 7>&- 8>&- 9>&-
$SUDO mysql -e "DROP DATABASE IF EXISTS \`$database\`;
  CREATE USER IF NOT EXISTS '$user'@'localhost' IDENTIFIED BY '$password';
  CREATE USER IF NOT EXISTS '$user'@'127.0.0.1' IDENTIFIED BY '$password';
  GRANT ALL ON \`$database\`.* TO '$user'@'localhost', '$user'@'127.0.0.1';"
$SUDO mysql <RendaDex.Media.DBDAO/src/Schema.sql
$SUDO mysql "$database" <stubs/DBService/BankCollect.sql
# xvfb-run -a looks only at the lock files in /tmp: an X server of another mount namespace on this
# network holds its display by socket alone, so that Xvfb fails and the tests run with no display.
display=99
while [ -e /tmp/.X$display-lock ] || grep -qE "/tmp/\.X11-unix/X$display( |$)" /proc/net/unix; do
  display=$((display + 1))
done
xvfb-run -n $display dotnet test tests/RendaDex.Tests.csproj --no-build
