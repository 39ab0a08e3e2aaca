#!/usr/bin/env bash
# Stops what start-web.sh started: nginx and Mono's FastCGI server.
RUN_DIR=${IXNELIA_RUN:-/tmp/ixnelia}/web
if [ -f "$RUN_DIR/nginx.pid" ]; then
    nginx -c "$RUN_DIR/nginx.conf" -s stop 2>/dev/null || true
fi
if [ -f "$RUN_DIR/fastcgi.pid" ]; then
    pid=$(cat "$RUN_DIR/fastcgi.pid")
    kill "$pid" 2>/dev/null || true
    for _ in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
    kill -9 "$pid" 2>/dev/null || true
    rm -f "$RUN_DIR/fastcgi.pid"
fi
