#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono inside Xvfb.
# Ends with a line "N passed, N failed"; exits non-zero on a build error or any failed test.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build ZalriZo.sln -nologo -v:q || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
RUNNER="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0; status=0
for dll in tests/*/bin/Debug/net48/*.Tests.dll; do
  xml="$(mktemp)"
  timeout 1500 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" "$dll" -noshadow -parallel none -xml "$xml" || status=1
  p=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' passed="[0-9]*"' | grep -o '[0-9]*' || echo 0)
  f=$(grep -o '<assembly [^>]*' "$xml" | grep -o ' failed="[0-9]*"' | grep -o '[0-9]*' || echo 1)
  [ -s "$xml" ] || { f=$((f + 1)); status=1; }
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0})); rm -f "$xml"
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$status" -eq 0 ]
