#!/usr/bin/env bash
# Starts or stops the local PostgreSQL used by the back end (127.0.0.1:${PGPORT:-55432}, database belraro,
# data in a temporary folder, db/schema.sql loaded).  Usage: scripts/pg.sh start|stop
set -e
port=${PGPORT:-55432}
dir=${PGDATA_DIR:-/tmp/belraro-pg}
bin=$(ls -d /usr/lib/postgresql/*/bin | tail -1)
root=$(cd "$(dirname "$0")/.." && pwd)
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
case "$1" in
start)
    rm -rf "$dir"; mkdir -p "$dir"; [ "$(id -u)" = 0 ] && chown postgres "$dir"
    as_pg "$bin/initdb" -D "$dir/data" -U postgres -A trust >/dev/null
    as_pg "$bin/pg_ctl" -D "$dir/data" -l "$dir/log" -w -o "-p $port -k $dir -c listen_addresses=127.0.0.1" start >/dev/null
    psql -h 127.0.0.1 -p "$port" -U postgres -q -c "create database belraro"
    psql -h 127.0.0.1 -p "$port" -U postgres -d belraro -q -v ON_ERROR_STOP=1 -f "$root/db/schema.sql"
    echo "PostgreSQL on 127.0.0.1:$port";;
stop)
    as_pg "$bin/pg_ctl" -D "$dir/data" -m fast stop >/dev/null || true;;
esac
