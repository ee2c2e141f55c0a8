#!/usr/bin/env bash
# Builds everything and runs the tests under Mono (see README).
# -noshadow: the kiosk loads its native stand-in (libwin32.so) from beside MelreNor.exe.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build MelreNor.slnx -nologo -v q
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow "$@"
