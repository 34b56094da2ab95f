#!/usr/bin/env bash
# Builds every assembly and the native stand-ins into bin/ (tests into tests/bin/).
# "bash build.sh test" then runs all tests under Mono (in Xvfb when there is no display).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Valmelin.sln -nologo -v q
if [ "${1:-}" = test ]; then
    cd tests/bin
    export MONO_IOMAP=all
    xvfb=""
    [ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
    $xvfb mono xunit.console.exe Valmelin.Tests.dll -noshadow
fi
