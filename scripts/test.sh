#!/usr/bin/env bash
# Builds everything, then runs each test in a test process of its own: every test drives the program's windows on
# a UI thread of its own, and Mono's WinForms does not keep several such threads apart in one process. A test that
# fails is run once more (Mono's X11 start-up now and then loses a window); the retry is reported. One SQL Server
# stand-in serves the whole run (each test makes its own catalog on it) and is ended when the run ends.
set -u
cd "$(dirname "$0")/.."
# As the start does (run.sh), so that the program's backslashed paths name the real files.
export MONO_IOMAP=all
dotnet build Pos.slnx -nologo -v q || exit 1
data=$(mktemp -d /tmp/pos-tests-XXXXXX)
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 0 "$data/db" > "$data/server.log" &
server=$!
trap 'kill $server 2>/dev/null; wait $server 2>/dev/null; rm -rf "$data"' EXIT
trap 'exit 1' INT TERM HUP
until grep -q listening "$data/server.log"; do
    kill -0 $server 2>/dev/null || { echo "the SQL Server stand-in did not start"; exit 1; }
    sleep 0.2
done
export POS_TEST_SQL_PORT=$(sed 's/.*://' "$data/server.log")
passed=0
failed=0
for test in $(dotnet test tests/Pos.Tests.csproj --no-build --list-tests | sed -n 's/^    \([^(]*\).*/\1/p' | sort -u); do
    if timeout 600 dotnet test tests/Pos.Tests.csproj --no-build --nologo --filter "FullyQualifiedName=$test" > /tmp/pos-test.log 2>&1; then
        passed=$((passed + 1))
        echo "passed: $test"
    elif cp /tmp/pos-test.log /tmp/pos-test-first.log && timeout 600 dotnet test tests/Pos.Tests.csproj --no-build --nologo --filter "FullyQualifiedName=$test" > /tmp/pos-test.log 2>&1; then
        passed=$((passed + 1))
        echo "passed on a retry: $test; the first run said:"
        grep -E 'Error Message|^   ' /tmp/pos-test-first.log | head -5
    else
        failed=$((failed + 1))
        echo "FAILED: $test"
        grep -v '^\s*$' /tmp/pos-test.log | tail -40
    fi
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
