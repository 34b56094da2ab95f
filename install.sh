#!/usr/bin/env bash
# Installs what the build, the programs and the tests need on Debian (the .NET SDK is taken as
# present): Mono to run the net48 assemblies, Xvfb for the windows (XTest for the tests' pointer),
# gcc and make for the native stand-ins, ffmpeg for the video encoder, tesseract for the
# temperature reading.
set -euo pipefail
packages="mono-devel libxext6 libxtst6 xvfb xauth gcc make ffmpeg tesseract-ocr tesseract-ocr-eng tesseract-ocr-kor"
missing=""
for p in $packages; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
    sudo=""
    [ "$(id -u)" = 0 ] || sudo=sudo
    $sudo apt-get update
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y --no-install-recommends $missing
fi
