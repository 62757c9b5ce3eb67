#!/usr/bin/env bash
# Builds everything, starts the stand-ins and the site on a fresh database, runs every test under Mono
# with xunit's console runner, stops it all, and ends with the line "N passed, N failed".
. "$(dirname "$0")/services.sh"
build_all || exit 1
DATA=$(mktemp -d /tmp/bralebex-test.XXXXXX)
export BRALEBEX_MAIL_DIR=$DATA/mail
start_services "$DATA" || { tail -n 20 "$DATA"/*.log; exit 1; }
# The tests run in the runner's own AppDomain with the tests' config as the runner's: in a second AppDomain,
# Mono switches to its web configuration system once System.Web is used, and loses the tests' config.
mkdir -p "$DATA/runner" && cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/* "$DATA/runner/"
cp "$ROOT/tests/BraleBex.Tests/bin/Release/net48/BraleBex.Tests.dll.config" "$DATA/runner/xunit.console.exe.config"
mono "$DATA/runner/xunit.console.exe" "$ROOT/tests/BraleBex.Tests/bin/Release/net48/BraleBex.Tests.dll" -noappdomain -noshadow -xml "$DATA/results.xml" "$@"
rc=$?
if [ -f "$DATA/results.xml" ]; then
  count() { grep -o '<assembly [^>]*' "$DATA/results.xml" | grep -o " $1=\"[0-9]*\"" | grep -o '[0-9]*'; }
  echo "$(($(count total) - $(count failed) - $(count skipped))) passed, $(($(count failed) + $(count errors))) failed"
else
  echo "0 passed, 1 failed"; rc=1
fi
exit $rc
