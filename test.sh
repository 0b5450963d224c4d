#!/usr/bin/env bash
# Builds the control, the stand-ins, the example and the tests, then runs every test under Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build VDraw.slnx -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# A fresh home and temp folder: Mono's file dialogs keep their last folder in ~/.mono and would start from a stale one.
scratch=$(mktemp -d)
# Xvfb writes its display number once it takes connections.
Xvfb -displayfd 3 -screen 0 1400x900x24 -nolisten tcp 3>"$scratch/display" 2>/dev/null &
xvfb=$!
trap 'kill $xvfb 2>/dev/null; rm -rf "$scratch"' EXIT
for i in $(seq 300); do [ -s "$scratch/display" ] && break; sleep 0.1; done
DISPLAY=":$(cat "$scratch/display")" HOME="$scratch" TMPDIR="$scratch" MONO_IOMAP=all \
  mono "$runner" tests/SelbeNo.VDraw.Tests/bin/Release/net48/SelbeNo.VDraw.Tests.dll -noshadow "$@"
