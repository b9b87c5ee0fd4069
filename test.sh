#!/bin/bash
# Builds everything and runs every test under Mono (see README).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Galtarix.Eclipse.sln -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all
runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
rm -rf bin/TestResults && mkdir -p bin/TestResults
# One process a test assembly: Mono 6.8 crashes when one runner loads a second assembly's app domain,
# and the plug-in loaders look in the app domain's base folder, which must be bin/.
# The results are read from each runner's XML: a Mono that fails while closing its X connection
# after the tests have run does not count; an assembly with no results counts as failed.
# Mono at times hangs unloading a runner's app domain (its timer thread aborted mid-sort) before the
# results are written: such a runner is stopped after 15 minutes and run once more.
for dll in bin/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  for try in 1 2; do
    xvfb-run -a timeout -k 10 900 mono "$runner" "$dll" -noshadow -parallel none -xml "bin/TestResults/$name.xml" || true
    [ -f "bin/TestResults/$name.xml" ] && break
  done
done
python3 - <<'PY'
import glob, os, sys, xml.etree.ElementTree as ET
p = f = s = 0
for dll in glob.glob("bin/*.Tests.dll"):
    x = "bin/TestResults/" + os.path.basename(dll)[:-4] + ".xml"
    if not os.path.exists(x):
        print("no results:", dll); f += 1; continue
    for a in ET.parse(x).getroot().iter("assembly"):
        p += int(a.get("passed")); f += int(a.get("failed")) + int(a.get("errors", 0)); s += int(a.get("skipped"))
print(f"{p} passed, {f} failed, {s} skipped")
sys.exit(1 if f else 0)
PY
