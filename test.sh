#!/usr/bin/env bash
# Builds everything, starts the program (start.sh) and runs the tests against it.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build BackEnd.sln -nologo -v q -clp:ErrorsOnly || exit 1
# A run starts as a first install does: what a start.sh of this or another checkout left running is stopped,
# the database is dropped, and the program creates it again through its initializer on the first login.
running='[S]qlServerStandIn\.dll|[S]mtpStandIn\.dll|[f]astcgi-mono-server4|[n]ginx: master process nginx -p .*/\.run/nginx'
pkill -f "$running"; for _ in $(seq 1 40); do pgrep -f "$running" >/dev/null || break; sleep 0.5; done
./start.sh db && su postgres -c "psql -qc 'DROP DATABASE IF EXISTS jewellery WITH (FORCE)'" || exit 1
./start.sh || exit 1
log=.run/tests.log
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/WebAPI.Tests/bin/Debug/net48/WebAPI.Tests.dll -noshadow -parallel none 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
line=$(grep -E 'Total: [0-9]+' "$log" | tail -n 1)
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line"); skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
echo "$(( ${total:-0} - ${failed:-0} - ${errors:-0} - ${skipped:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
exit $rc
