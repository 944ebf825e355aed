#!/usr/bin/env bash
# Builds every part into bin/ and runs every test assembly under Mono and Xvfb, each with its own
# ApplicationData folder (XDG_CONFIG_HOME). Prints "N passed, N failed" at the end.
set -u
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build BRIVOLIA.CRM.slnx -nologo -v:q -clp:ErrorsOnly || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
passed=0; failed=0; status=0
for dll in bin/*.Tests.dll; do
    [ -n "${TESTS:-}" ] && [[ "$dll" != *"$TESTS"* ]] && continue
    home=$(mktemp -d)
    out=$(mktemp)
    XDG_CONFIG_HOME="$home" timeout 900 xvfb-run -a mono "$runner" "$dll" -noappdomain -noshadow 2>&1 | tee "$out"
    [ "${PIPESTATUS[0]}" -eq 0 ] || status=1
    totals=$(grep -E 'Total: [0-9]+' "$out" | tail -1)
    if [ -z "$totals" ]; then status=1; failed=$((failed + 1)); continue; fi
    t=$(echo "$totals" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    f=$(echo "$totals" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    e=$(echo "$totals" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    s=$(echo "$totals" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    passed=$((passed + t - f - s)); failed=$((failed + f + e))
    rm -rf "$home" "$out"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && exit $status || exit 1
