#!/usr/bin/env bash
# Builds every part and runs all tests under Mono, in a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build Skyhook.sln -c Release -nologo -v q

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
export MONO_IOMAP=all
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/SkyhookTests/bin/Release/net48/SkyhookTests.dll -parallel none "$@"
