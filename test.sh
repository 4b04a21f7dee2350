#!/usr/bin/env bash
# Builds everything and runs the tests against a fresh database cultura on 127.0.0.1:55432
# (its cluster in /tmp/fensator-test-pg, unless one already runs there).
set -e
cd "$(dirname "$0")"
dotnet build Fensator.slnx -nologo -v q
export FENSATOR_TEST_PGDATA=${FENSATOR_TEST_PGDATA:-/tmp/fensator-test-pg}
bash db/setup.sh "$FENSATOR_TEST_PGDATA" >/dev/null
psql -h 127.0.0.1 -p 55432 -U postgres -d postgres -qc "drop database cultura"
bash db/setup.sh "$FENSATOR_TEST_PGDATA"
dotnet test tests/Fensator.Tests.csproj --no-build -nologo "$@"
