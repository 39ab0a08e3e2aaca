#!/usr/bin/env bash
# Stops the SQL Server stand-in (stubs/SqlServer) and its private MariaDB started by start-db.sh.
ixnelia_stop_db() {
    local run pid f i
    run="${IXNELIA_RUN:-/tmp/ixnelia}"
    for f in "$run/sqlserver.pid" "$run/mariadb.pid"; do
        [ -f "$f" ] || continue
        pid="$(cat "$f")"
        if [ -n "$pid" ] && kill "$pid" 2>/dev/null; then
            for i in $(seq 1 40); do kill -0 "$pid" 2>/dev/null || break; sleep 0.25; done
        fi
        rm -f "$f"
    done
    return 0
}
ixnelia_stop_db
