#!/usr/bin/env bash
# Builds every part, starts what the tests use (PostgreSQL, the sites), runs all tests, stops what it
# started, and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
log=$(mktemp)

stop_all() {
    # sites stop
    bash scripts/site.sh stop webservice
    [ -n "${xvfb:-}" ] && kill "$xvfb"
    bash scripts/site.sh stop examples/MvcSpreadSite
    bash scripts/pg.sh stop
}
trap stop_all EXIT

dotnet build Backend.slnx -nologo -v q || exit 1
bash scripts/pg.sh start || exit 1
# sites start
bash scripts/site.sh start webservice 8085 || exit 1
Xvfb :97 -screen 0 1024x768x24 >/dev/null 2>&1 & xvfb=$!; export DISPLAY=:97
for i in $(seq 100); do [ -e /tmp/.X11-unix/X97 ] && break; sleep 0.1; done
bash scripts/site.sh start examples/MvcSpreadSite 8091 || exit 1

dotnet test Backend.slnx --no-build -nologo -m:1 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
rm -f "$log"
echo "$passed passed, $failed failed"
exit $rc
