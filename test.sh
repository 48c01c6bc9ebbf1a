#!/usr/bin/env bash
# Builds everything and runs the xunit tests under mono inside a virtual X display.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
export FONTCONFIG_FILE="$PWD/stubs/fonts/fonts.conf"
dotnet build ReplyCall.slnx -nologo -v q || exit 1
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
xvfb-run -a mono "$runner" tests/ReplyCall.Tests/bin/Debug/net48/ReplyCall.Tests.dll -xml /tmp/replycall-tests.xml -noshadow
rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('/tmp/replycall-tests.xml').getroot().find('assembly')
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed")
PY
exit $rc
