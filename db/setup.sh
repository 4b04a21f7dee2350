#!/usr/bin/env bash
# Usage: db/setup.sh DATADIR [PORT]
# Makes a PostgreSQL cluster in DATADIR if there is none (trust auth, loopback only, superuser postgres),
# starts it on 127.0.0.1:PORT (default 55432) unless it runs, and creates database cultura from
# db/schema.sql when it is absent. Run as root, the server runs as the postgres OS user.
set -euo pipefail
DATA=${1:?usage: $0 DATADIR [PORT]}
PORT=${2:-55432}
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
SCHEMA=$(cd "$(dirname "$0")" && pwd)/schema.sql
mkdir -p "$DATA"
DATA=$(cd "$DATA" && pwd)
as_pg() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else "$@"; fi; }
[ "$(id -u)" = 0 ] && chown postgres: "$DATA"

if [ ! -f "$DATA/PG_VERSION" ]; then
    as_pg "$BIN/initdb" -D "$DATA" -U postgres -A trust -E UTF8 --locale=C.UTF-8 >/dev/null
    printf "listen_addresses = '127.0.0.1'\nunix_socket_directories = ''\n" >> "$DATA/postgresql.conf"
fi
if ! as_pg "$BIN/pg_ctl" -D "$DATA" status >/dev/null 2>&1; then
    as_pg "$BIN/pg_ctl" -D "$DATA" -l "$DATA/server.log" -o "-p $PORT" -w start >/dev/null || { tail -20 "$DATA/server.log"; exit 1; }
fi

psql() { "$BIN/psql" -h 127.0.0.1 -p "$PORT" -U postgres -X -q -v ON_ERROR_STOP=1 "$@"; }
if [ -z "$(psql -d postgres -tAc "select 1 from pg_database where datname = 'cultura'")" ]; then
    psql -d postgres -c "create database cultura"
    psql -d cultura -1 -f "$SCHEMA" >/dev/null || { psql -d postgres -c "drop database cultura"; exit 1; }
fi
echo "PostgreSQL on 127.0.0.1:$PORT, database cultura"
