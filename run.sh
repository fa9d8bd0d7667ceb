#!/usr/bin/env bash
# Builds and runs the tests or the example under Wine and Xvfb, the Windows host on this machine.
#   ./run.sh test                         every test; exits non-zero when one fails
#   ./run.sh example [timeout-ms] [cancel-after-ms]
set -euo pipefail
cd "$(dirname "$0")"
case "${1:-}" in
  test) project=tests/DisplayDiagWrapper.Tests; program=DisplayDiagWrapper.Tests.exe ;;
  example) project=example; program=DisplayDiagExample.exe ;;
  *) echo "usage: ./run.sh test | example [timeout-ms] [cancel-after-ms]" >&2; exit 2 ;;
esac
shift

wine=/usr/lib/wine/wine64
if [ ! -x "$wine" ] || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y wine64 xvfb xauth
fi

case "$(uname -m)" in
  aarch64|arm64) rid=win-arm64 ;;
  *) rid=win-x64 ;;
esac
out="$PWD/$project/bin/publish-$rid"
dotnet publish "$project" -c Release -r "$rid" --self-contained -o "$out" -nologo -v quiet

prefix=$(mktemp -d)
trap '"${wine%/*}/wineserver" -w; rm -rf "$prefix"' EXIT
# .NET's write-xor-execute code mapping makes the runtime fail now and then under Wine (an internal CLR
# error when the finalizer frees a dynamic method's code), so it is turned off here.
export WINEPREFIX="$prefix" WINEDEBUG=-all WINEDLLOVERRIDES="winedbg.exe=d" DOTNET_EnableWriteXorExecute=0
xvfb-run -a -s "-screen 0 1024x768x24" "$wine" "$out/$program" "$@"
