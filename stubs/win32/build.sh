#!/bin/sh
# Builds the Windows stand-in library (win32stub.c) into libwin32stub.so; the build and test commands run it first.
# The default device list and registry folder are this folder's (SELROREX_DEVICE_LIST / MONO_REGISTRY_PATH override them).
dir=$(cd "$(dirname "$0")" && pwd)
exec gcc -shared -fPIC -O2 -Wall -Wextra -DSTUB_DIR="\"$dir\"" -o "$dir/libwin32stub.so" "$dir/win32stub.c"
