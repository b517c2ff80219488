#!/usr/bin/env bash
# Installs what a new machine lacks (Mono, Xvfb), builds the three programs and their tests,
# and runs every test under Mono and Xvfb. Ends with "N passed, N failed"; exits 1 on a failure.
set -u
cd "$(dirname "$0")"

missing=""
command -v mono >/dev/null 2>&1 && command -v mcs >/dev/null 2>&1 || missing="$missing mono-devel"
command -v xvfb-run >/dev/null 2>&1 || missing="$missing xvfb"
command -v xauth >/dev/null 2>&1 || missing="$missing xauth"
if [ -n "$missing" ]; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null || exit 1
fi

dotnet build plt_tools.sln -nologo -v:q || exit 1

xunit=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
export MONO_IOMAP=all
passed=0; failed=0
for dll in tests/*/bin/*.Tests.dll; do
  out=$(cd "$(dirname "$dll")" && timeout 1200 xvfb-run -a -s "-screen 0 1280x1024x24" \
        mono "$xunit" "$(basename "$dll")" -parallel none -noappdomain -nocolor 2>&1)
  echo "$out"
  line=$(echo "$out" | grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" | tail -1)
  if [ -z "$line" ]; then failed=$((failed + 1)); continue; fi
  total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
  errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
  fails=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
  skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  passed=$((passed + total - fails - skipped))
  failed=$((failed + fails + errors))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
