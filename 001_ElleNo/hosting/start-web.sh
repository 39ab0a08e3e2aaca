#!/usr/bin/env bash
# Starts ElleNo (already built into ../src/bin) under Mono's FastCGI server behind nginx,
# listening on http://127.0.0.1:8080/. Logs and pid files go to ${IXNELIA_RUN:-/tmp/ixnelia}/web;
# the program's own log is ../src/App_Data/elleno.log. Stop with stop-web.sh.
set -euo pipefail
HERE=$(cd "$(dirname "$0")" && pwd)
WEB_ROOT=$(cd "$HERE/../src" && pwd)
RUN_DIR=${IXNELIA_RUN:-/tmp/ixnelia}/web
mkdir -p "$RUN_DIR/tmp"

nohup fastcgi-mono-server4 --applications="/:$WEB_ROOT" --socket=tcp:127.0.0.1:9000 \
    --logfile="$RUN_DIR/fastcgi.log" --loglevels=Standard >"$RUN_DIR/fastcgi.out" 2>&1 </dev/null &
echo $! >"$RUN_DIR/fastcgi.pid"

sed -e "s#@RUN_DIR@#$RUN_DIR#g" -e "s#@WEB_ROOT@#$WEB_ROOT#g" "$HERE/nginx.conf" >"$RUN_DIR/nginx.conf"
nginx -c "$RUN_DIR/nginx.conf"

# The first request starts the application and compiles the views.
for _ in $(seq 120); do
    if curl -fs -o /dev/null http://127.0.0.1:8080/; then
        echo "ElleNo is up on http://127.0.0.1:8080/"
        exit 0
    fi
    sleep 1
done
echo "ElleNo did not answer; see $RUN_DIR/fastcgi.log and $RUN_DIR/fastcgi.out" >&2
exit 1
