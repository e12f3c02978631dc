#!/usr/bin/env bash
# Builds both programs and the tests, then runs the tests under Mono in Xvfb displays.
# With arguments (xunit's, such as -class Tests.Form1.StartTests -verbose) they run in one process;
# without, the test classes are spread over one process for every two cores (at most four), each in
# a copy of the runner's folder of its own (the main window takes the program's folder from there).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -clp:ErrorsOnly
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner=tests/bin/Debug/net48
mkdir -p $runner && cp -r "$packages/xunit.runner.console/2.9.3/tools/net48/." $runner/
export MONO_IOMAP=all
root=$(pwd)

# run NAME TIMEOUT XUNIT-ARGS...: one process in tests/bin/NAME, results in tests/bin/NAME.xml.
# Mono's libgdiplus can abort the process natively (fontconfig freeing a font twice), and a test can
# be left waiting for work posted to a thread that no longer pumps; such a run writes no results
# and is made once more.
run() {
  local name=$1 limit=$2 status=0; shift 2
  for try in 1 2; do
    rm -rf "tests/bin/$name" "tests/bin/$name.xml" && cp -r $runner "tests/bin/$name"
    (cd "tests/bin/$name" && rm -rf BIN Temp Form COM Server Import ImportFile)
    (cd "tests/bin/$name" && timeout $limit xvfb-run -a -s "-screen 0 1280x1024x24" mono xunit.console.exe Tests.dll "$@" \
      -parallel none -noshadow -noappdomain -xml "$root/tests/bin/$name.xml") || status=$?
    [ -f "tests/bin/$name.xml" ] && break
    echo "$name: the test run ended without results (exit $status); running it once more"
  done
  return $status
}

status=0
if [ $# -gt 0 ]; then
  run single 3000 "$@" || status=$?
  names=single
else
  groups=$(( $(nproc) / 2 )); [ $groups -lt 1 ] && groups=1; [ $groups -gt 4 ] && groups=4
  # The classes, weighed by their tests (those that start the main window take four times as long).
  python3 - $groups <<'PY'
import glob, re, sys
groups = int(sys.argv[1])
weights = {}
for path in glob.glob('tests/**/*.cs', recursive=True):
    if '/bin/' in path or '/obj/' in path: continue
    text = open(path, encoding='utf-8-sig').read()
    namespace = re.search(r'^namespace ([\w.]+)', text, re.M)
    for match in re.finditer(r'^    public (?:sealed )?class (\w+)(.*?)(?=^    public (?:sealed )?class |\Z)', text, re.M | re.S):
        tests = len(re.findall(r'\[(?:Fact|Theory)\b', match.group(2)))
        if tests and namespace:
            weights[namespace.group(1) + '.' + match.group(1)] = tests * (4 if '.Form1' in namespace.group(1) else 1)
loads = [[0, []] for _ in range(groups)]
for name in sorted(weights, key=lambda n: -weights[n]):
    group = min(loads, key=lambda g: g[0])
    group[0] += weights[name]
    group[1].append(name)
for i, (_, names) in enumerate(loads):
    open(f'tests/bin/group{i + 1}.txt', 'w').write('\n'.join(names) + '\n')
PY
  pids=(); names=
  for i in $(seq 1 $groups); do
    args=(); while read -r class; do args+=(-class "$class"); done < tests/bin/group$i.txt
    run group$i 2400 "${args[@]}" -verbose > tests/bin/group$i.log 2>&1 &
    pids+=($!); names="$names group$i"
    sleep 3 # xvfb-run -a takes the first free display: the next one starts once this one has it
  done
  for i in $(seq 1 $groups); do
    wait ${pids[$((i - 1))]} || status=$?
    grep -v "^MESSAGES: " tests/bin/group$i.log | grep -v "\[STARTING\]\|\[FINISHED\]" || true
  done
fi
python3 - $names <<'PY'
import os, sys
import xml.etree.ElementTree as ET
passed = failed = skipped = 0
for name in sys.argv[1:]:
    path = f'tests/bin/{name}.xml'
    if not os.path.exists(path):
        print(f'{name}: no results'); failed += 1; continue
    a = ET.parse(path).getroot().find('assembly')
    passed += int(a.get('passed')); skipped += int(a.get('skipped'))
    failed += int(a.get('failed')) + int(a.get('errors', 0))
print(f"{passed} passed, {failed} failed, {skipped} skipped")
PY
exit $status
