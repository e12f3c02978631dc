#!/usr/bin/env bash
# Builds both programs and the tests, then runs every test under Mono in an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -clp:ErrorsOnly
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# The runner runs beside the tests: the main window takes the program's folder from the command line.
runner=tests/bin/Debug/net48
mkdir -p $runner && cp -r "$packages/xunit.runner.console/2.9.3/tools/net48/." $runner/
export MONO_IOMAP=all
run() {
  status=0
  rm -f tests/bin/results.xml
  timeout 3000 xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner/xunit.console.exe" \
    tests/bin/Debug/net48/Tests.dll "$@" -parallel none -noshadow -noappdomain -xml tests/bin/results.xml || status=$?
}
run "$@"
# Mono's libgdiplus can abort the process natively (fontconfig freeing a font twice); such a crash
# writes no results, and the run is made once more. A timeout (124) is not run again.
if [ ! -f tests/bin/results.xml ] && [ $status -ne 124 ]; then
  echo "the test run crashed (exit $status); running it once more"
  run "$@"
fi
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('tests/bin/results.xml').getroot().find('assembly')
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $status
