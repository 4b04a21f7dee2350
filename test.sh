#!/usr/bin/env bash
# Builds everything and runs the tests against a fresh database cultura on 127.0.0.1 (port from src/Web.config)
# (its cluster in /tmp/fensator-test-pg, stopped at the end).
set -e
cd "$(dirname "$0")"
dotnet build Fensator.slnx -nologo -v q
export FENSATOR_TEST_PGDATA=${FENSATOR_TEST_PGDATA:-/tmp/fensator-test-pg}
PORT=$(grep -o 'Port=[0-9]*' src/Web.config | cut -d= -f2)
bash db/setup.sh "$FENSATOR_TEST_PGDATA" "$PORT" >/dev/null
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
trap '$([ "$(id -u)" = 0 ] && echo runuser -u postgres --) "$BIN/pg_ctl" -D "$FENSATOR_TEST_PGDATA" stop -m fast >/dev/null' EXIT
psql -h 127.0.0.1 -p "$PORT" -U postgres -d postgres -qc "drop database cultura"
bash db/setup.sh "$FENSATOR_TEST_PGDATA" "$PORT"
dotnet test tests/Fensator.Tests.csproj --no-build -nologo "$@"
