#!/usr/bin/env bash
# Builds, starts PostgreSQL (creating and seeding the database when absent), the sign-in stand-in
# and the web host on 127.0.0.1, and prints the URL. Ctrl-C stops the two services and PostgreSQL
# (the database stays in the state folder for the next start).
# Usage: ./start.sh [admin-name] [admin-password]   (PORT=8080 by default; a password is made up when none is given)
set -e
cd "$(dirname "$0")"
ADMIN=${1:-admin}
PASSWORD=${2:-$(head -c 12 /dev/urandom | base64 | tr -d '/+=')}
PORT=${PORT:-8080}
STATE=${FENSATOR_STATE:-$([ "$(id -u)" = 0 ] && echo /var/lib/fensator || echo "$HOME/.fensator")}
mkdir -p "$STATE"
dotnet build Fensator.slnx -nologo -v q
bash db/setup.sh "$STATE/pg"
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
trap 'kill $(jobs -p) 2>/dev/null; $([ "$(id -u)" = 0 ] && echo runuser -u postgres --) "$BIN/pg_ctl" -D "$STATE/pg" stop -m fast >/dev/null' EXIT
mono stubs/SignIn/bin/Debug/net48/SignInService.exe --config src/Web.config --admin "$ADMIN" --password "$PASSWORD" --users "$STATE/users.json" &
MONO_MANAGED_WATCHER=disabled mono stubs/Host/bin/Debug/net48/FensatorHost.exe "$PWD/src" "$PORT" &
echo "FENSATOR: http://127.0.0.1:$PORT/  (administrator: $ADMIN / $PASSWORD; sign-in: http://127.0.0.1:5081/token)"
wait
