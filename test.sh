#!/usr/bin/env bash
# Builds the site, starts it on a freshly seeded database, runs the tests through HTTP and stops all it started.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
trap '"$ROOT/start.sh" stop' EXIT
"$ROOT/start.sh" --reseed
dotnet test "$ROOT/tests/UnitHoldings.Tests/UnitHoldings.Tests.csproj" -nologo
