#!/bin/bash
# Builds everything and runs all tests under Mono (forms under Xvfb). Usage: bash tests/run.sh [xunit.console options]
set -o pipefail
cd "$(dirname "$0")/.."
bash stubs/win32/build.sh && dotnet build SelroRex.sln -nologo -v q || exit 1
rm -rf run/test-registry && mkdir -p run && cp -r stubs/win32/registry run/test-registry
export MONO_REGISTRY_PATH="$PWD/run/test-registry"
export SELROREX_DEVICE_LIST="$PWD/stubs/win32/devices.txt"
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
    tests/bin/Debug/net48/SelroRex.Tests.dll -noshadow -parallel none "$@" 2>&1 | tee /tmp/selrorex-tests.log
status=$?
line=$(grep -E "Total: [0-9]+" /tmp/selrorex-tests.log | tail -1)
total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/'); failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/'); skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
exit $status
