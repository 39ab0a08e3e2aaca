#!/usr/bin/env bash
# bash run.sh test  - installs what is missing, builds everything, runs all tests on MariaDB through the SQL Server stand-in
# bash run.sh start - the same install and build, then starts the database, the stand-in, the FastCGI server and nginx
set -euo pipefail
cd "$(dirname "$0")"
export IXNELIA_RUN=${IXNELIA_RUN:-/tmp/ixnelia} MONO_IOMAP=all

missing=""
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server libmono-microsoft-web-infrastructure1.0-cil curl; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq --no-install-recommends $missing >/dev/null
fi

dotnet build -nologo -v q tests/Tests.csproj
# The tests get a database of their own, which they empty as they go.
if [ "${1:-test}" = test ]; then IXNELIA_RUN=$IXNELIA_RUN/tests; fi
bash stubs/SqlServer/start-db.sh 002_IxneliaDbLib/schema.sql

case "${1:-test}" in
    test)
        trap 'bash stubs/SqlServer/stop-db.sh' EXIT
        mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe tests/bin/Debug/net48/Tests.dll
        ;;
    start)
        bash 001_ElleNo/hosting/start-web.sh
        echo "ElleNo is running at http://127.0.0.1:8080/"
        ;;
esac
