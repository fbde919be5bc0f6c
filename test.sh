#!/usr/bin/env bash
# Builds every part and runs all tests under Mono, in a virtual X display.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build Skyhook.sln -c Release -nologo -v q

# Native stand-ins for kernel32 and the renderer driver (see stubs/).
stubs/build.sh
export LD_LIBRARY_PATH="$PWD/build/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
export MONO_IOMAP=all MONO_ENV_OPTIONS=--debug
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/SkyhookTests/bin/Release/net48/SkyhookTests.dll -parallel none "$@"
