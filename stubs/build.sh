#!/usr/bin/env bash
# Builds the native stand-ins for kernel32 and the renderer driver into build/native.
set -euo pipefail
cd "$(dirname "$0")/.."

mkdir -p build/native
gcc -shared -fPIC -O2 -o build/native/libkernel32.so stubs/kernel32.c -ldl
gcc -shared -fPIC -O2 -o build/native/Skyhook.Graphics.Software.Drivers.DirectDraw.dll stubs/renderer.c
