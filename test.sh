#!/bin/bash
# Builds everything and runs every test under Mono (see README).
set -eo pipefail
cd "$(dirname "$0")"
dotnet build Galtarix.Eclipse.sln -nologo -v q -clp:ErrorsOnly
export MONO_IOMAP=all
rm -f bin/TestResults.xml
set +e
xvfb-run -a mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe bin/*.Tests.dll -noshadow -noappdomain -parallel none -xml bin/TestResults.xml
rc=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
r = ET.parse("bin/TestResults.xml").getroot()
p = sum(int(a.get("passed")) for a in r.iter("assembly"))
f = sum(int(a.get("failed")) + int(a.get("errors", 0)) for a in r.iter("assembly"))
s = sum(int(a.get("skipped")) for a in r.iter("assembly"))
print(f"{p} passed, {f} failed, {s} skipped")
PY
exit $rc
