#!/usr/bin/env bash
# Builds everything and runs the tests against a fresh PostgreSQL database of their own.
set -e
cd "$(dirname "$0")"
dotnet build Fensator.slnx -nologo -v q
export FENSATOR_TEST_PGDATA=${FENSATOR_TEST_PGDATA:-/tmp/fensator-test-pg}
rm -rf "$FENSATOR_TEST_PGDATA"
bash db/setup.sh "$FENSATOR_TEST_PGDATA"
dotnet test tests/Fensator.Tests.csproj --no-build -nologo "$@"
