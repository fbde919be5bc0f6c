#!/usr/bin/env bash
# Builds what changed and starts the example game (example/). Without a display it runs in a
# virtual one (xvfb-run -a); SKYHOOK_SCREEN names a file that receives each presented frame.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build example/Example.csproj -c Release -nologo -v q
stubs/build.sh
export LD_LIBRARY_PATH="$PWD/build/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all
if [ -n "${SKYHOOK_SCREEN:-}" ]; then
    export SKYHOOK_SCREEN="$(realpath -m "$SKYHOOK_SCREEN")"
fi

cd example/bin/Release/net48
if [ -n "${DISPLAY:-}" ]; then
    exec mono Example.exe
fi
exec xvfb-run -a -s "-screen 0 640x480x24" mono Example.exe
