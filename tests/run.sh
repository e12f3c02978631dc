#!/usr/bin/env bash
# Builds both programs and the tests, then runs the tests under Mono in Xvfb displays.
# With arguments (xunit's, such as -class Tests.Form1.StartTests -verbose) they run in one process;
# without, each test class runs in a process of its own, in lanes side by side (see below), each lane
# in a copy of the runner's folder of its own (the main window takes the program's folder from there).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q -clp:ErrorsOnly
dotnet build tests/Tests.csproj -nologo -v q -clp:ErrorsOnly
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner=tests/bin/Debug/net48
mkdir -p $runner && cp -r "$packages/xunit.runner.console/2.9.3/tools/net48/." $runner/
export MONO_IOMAP=all
# A native crash ends the process without a debugger attached to print its threads (that can hang).
export MONO_DEBUG=no-gdb-backtrace
root=$(pwd)

# run DIR DISPLAY TIMEOUT XML XUNIT-ARGS...: one process in a fresh copy of the runner's folder, DIR, on
# an Xvfb display from DISPLAY up, results in XML. Mono's libgdiplus can abort the process natively
# (fontconfig freeing a font twice), and a test can be left waiting for work posted to a thread that
# no longer pumps; such a run writes no results and is made again, up to three times in all. So is a run
# whose Xvfb did not answer (every test of the class then fails with "Could not open display"), each try
# on a display number that no earlier run used (DISPLAY + try - 1, or the next free one up), as an X
# server told to end can still be closing on its own.
run() {
  local dir=$1 display=$2 limit=$3 xml=$4 status=0; shift 4
  for try in 1 2 3; do
    rm -rf "$dir" "$xml" && cp -r $runner "$dir"
    (cd "$dir" && rm -rf BIN Temp Form COM Server Import ImportFile && mkdir home)
    # A home of its own: Mono's file dialogs keep their last folder in ~/.mono/mwf_config, and a folder
    # left there by another process (such as Desktop://) keeps a typed full path from being taken.
    (cd "$dir" && HOME="$root/$dir/home" xvfb-run -n $((display + try - 1)) -a -s "-screen 0 1280x1024x24" timeout -k 10 $limit mono xunit.console.exe Tests.dll "$@" \
      -parallel none -noshadow -noappdomain -xml "$root/$xml") || status=$?
    if [ -f "$xml" ]; then
      grep -q "Could not open display" "$xml" && [ $try -lt 3 ] || return 0
      echo "$dir: the test run could not open its display"
      continue
    fi
    # What such a run left (the SQL Server stand-in that the tests started) goes with it.
    for p in /proc/[0-9]*; do [ "$(readlink $p/cwd 2>/dev/null)" = "$root/$dir" ] && kill -9 ${p#/proc/} 2>/dev/null; done || true
    echo "$dir: the test run ended without results (exit $status)"
  done
  return $status
}

status=0
rm -rf tests/bin/results tests/bin/lane*.txt && mkdir -p tests/bin/results
if [ $# -gt 0 ]; then
  run tests/bin/single 99 3000 tests/bin/results/single.xml "$@" || status=$?
else
  lanes=$(( $(nproc) / 2 )); [ $lanes -lt 1 ] && lanes=1; [ $lanes -gt 4 ] && lanes=4
  # Each test class runs in a process of its own, so that a crash or a wait costs that class alone; the
  # classes, weighed by their tests (those that start the main window take four times as long), are
  # spread over one lane of processes for every two cores.
  python3 - $lanes <<'PY'
import glob, re, sys
lanes = int(sys.argv[1])
weights = {}
for path in glob.glob('tests/**/*.cs', recursive=True):
    if '/bin/' in path or '/obj/' in path: continue
    text = open(path, encoding='utf-8-sig').read()
    namespace = re.search(r'^namespace ([\w.]+)', text, re.M)
    for match in re.finditer(r'^    public (?:sealed )?class (\w+)(.*?)(?=^    public (?:sealed )?class |\Z)', text, re.M | re.S):
        tests = len(re.findall(r'\[(?:Fact|Theory)\b', match.group(2)))
        if tests and namespace:
            weights[namespace.group(1) + '.' + match.group(1)] = tests * (4 if '.Form1' in namespace.group(1) else 1)
loads = [[0, []] for _ in range(lanes)]
for name in sorted(weights, key=lambda n: -weights[n]):
    lane = min(loads, key=lambda l: l[0])
    lane[0] += weights[name]
    lane[1].append(name)
for i, (_, names) in enumerate(loads):
    open(f'tests/bin/lane{i + 1}.txt', 'w').write('\n'.join(names) + '\n')
PY
  pids=()
  for i in $(seq 1 $lanes); do
    (
      lane_status=0 runs=0
      while read -r class; do
        run tests/bin/lane$i $((100 * i + 3 * runs)) 900 tests/bin/results/$class.xml -class "$class" -verbose || lane_status=1
        runs=$((runs + 1))
      done < tests/bin/lane$i.txt
      exit $lane_status
    ) > tests/bin/lane$i.log 2>&1 &
    pids+=($!)
  done
  for i in $(seq 1 $lanes); do
    wait ${pids[$((i - 1))]} || status=$?
    grep -v "\[STARTING\]\|\[FINISHED\]" tests/bin/lane$i.log || true
  done
fi
# The closing count; a class (or a run with arguments) that left no results counts as one failure.
python3 - <<'PY' || status=1
import glob, os, sys
import xml.etree.ElementTree as ET
passed = failed = skipped = 0
expected = [line.strip() for path in glob.glob('tests/bin/lane*.txt') for line in open(path) if line.strip()] or ['single']
for name in expected:
    path = f'tests/bin/results/{name}.xml'
    if not os.path.exists(path):
        print(f'{name}: no results'); failed += 1; continue
    a = ET.parse(path).getroot().find('assembly')
    passed += int(a.get('passed')); skipped += int(a.get('skipped'))
    failed += int(a.get('failed')) + int(a.get('errors', 0))
print(f"{passed} passed, {failed} failed, {skipped} skipped")
sys.exit(1 if failed else 0)
PY
exit $status
