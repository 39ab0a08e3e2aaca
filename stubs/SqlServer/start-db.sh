#!/usr/bin/env bash
# Starts the SQL Server stand-in for the project's tests and runs: a private MariaDB (local socket only)
# and, in front of it, stubs/SqlServer (TDS on 127.0.0.1:1433, T-SQL rewritten for MariaDB).
# Usage: start-db.sh [T-SQL init script run when the database has no tables]   (run as root)
# Source it or run it; stop both with stubs/SqlServer/stop-db.sh.
# MariaDB listens only on its socket, $IXNELIA_RUN/mariadb.sock (no TCP port, so a system MariaDB
# on 3306 is no conflict); `mariadb --defaults-file=$IXNELIA_RUN/my.cnf Ixnelia` opens it by hand.
# Environment: IXNELIA_RUN (default /tmp/ixnelia), IXNELIA_SQL_PORT (default 1433).

ixnelia_start_db() {
    local here run data sqlport init dll conn i
    here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
    run="${IXNELIA_RUN:-/tmp/ixnelia}"
    data="$run/mariadb"
    sqlport="${IXNELIA_SQL_PORT:-1433}"
    init=""
    if [ -n "${1:-}" ]; then init="$(cd "$(dirname "$1")" && pwd)/$(basename "$1")"; fi
    mkdir -p "$run"
    export PATH="$PATH:/usr/sbin"

    cat > "$run/my.cnf" <<CNF
[mariadbd]
datadir=$data
socket=$run/mariadb.sock
pid-file=$run/mariadb.pid
log-error=$run/mariadb.err
skip-networking
user=root
lower_case_table_names=1
character-set-server=utf8mb4
collation-server=utf8mb4_uca1400_as_ci
skip-log-bin
innodb_buffer_pool_size=64M
[client]
socket=$run/mariadb.sock
user=root
CNF

    if ! mariadb --defaults-file="$run/my.cnf" -e 'select 1' >/dev/null 2>&1; then
        if [ ! -d "$data/mysql" ]; then
            mariadb-install-db --defaults-file="$run/my.cnf" --auth-root-authentication-method=normal \
                >"$run/mariadb-install.log" 2>&1 || { echo "start-db: mariadb-install-db failed, see $run/mariadb-install.log" >&2; return 1; }
        fi
        (setsid mariadbd --defaults-file="$run/my.cnf" </dev/null >>"$run/mariadb.err" 2>&1 &)
        for i in $(seq 1 60); do
            mariadb --defaults-file="$run/my.cnf" -e 'select 1' >/dev/null 2>&1 && break
            sleep 0.5
        done
        mariadb --defaults-file="$run/my.cnf" -e 'select 1' >/dev/null 2>&1 || { echo "start-db: MariaDB did not start, see $run/mariadb.err" >&2; return 1; }
    fi
    mariadb --defaults-file="$run/my.cnf" -e "CREATE DATABASE IF NOT EXISTS Ixnelia CHARACTER SET utf8mb4 COLLATE utf8mb4_uca1400_as_ci" ||
        { echo "start-db: could not create the database" >&2; return 1; }

    if (exec 3<>"/dev/tcp/127.0.0.1/$sqlport") 2>/dev/null; then return 0; fi
    dotnet build "$here/SqlServer.csproj" -c Release -nologo -v q -clp:ErrorsOnly >"$run/sqlserver-build.log" 2>&1 ||
        { cat "$run/sqlserver-build.log" >&2; echo "start-db: could not build stubs/SqlServer" >&2; return 1; }
    dll="$here/bin/Release/net10.0/SqlServer.dll"
    conn="Server=$run/mariadb.sock;Protocol=Unix;User ID=root;Database=Ixnelia"
    (setsid dotnet "$dll" --port "$sqlport" --mysql "$conn" ${init:+--init "$init"} </dev/null >>"$run/sqlserver.log" 2>&1 &
     echo $! >"$run/sqlserver.pid")
    for i in $(seq 1 120); do
        if (exec 3<>"/dev/tcp/127.0.0.1/$sqlport") 2>/dev/null; then return 0; fi
        kill -0 "$(cat "$run/sqlserver.pid")" 2>/dev/null || break
        sleep 0.5
    done
    tail -n 5 "$run/sqlserver.log" >&2
    echo "start-db: the SQL Server stand-in did not start, see $run/sqlserver.log" >&2
    return 1
}

ixnelia_start_db "$@"
