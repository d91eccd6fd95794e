#!/bin/bash
# Builds the site and its tests, starts the site the README's way, runs the tests and stops the site.
set -e
cd "$(dirname "$0")"
export PORT=${PORT:-8080}
dotnet build tests -v q -nologo
setsid ./start.sh > start.log 2>&1 &
trap "kill -- -$!" EXIT
for i in $(seq 60); do
    curl -sf -o /dev/null --max-time 60 "http://127.0.0.1:$PORT/" && break
    sleep 2
done
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" tests/bin/FirstTry.Tests.dll --noresult
