#!/usr/bin/env bash
# Builds the control, the stand-ins, the example and the tests, then runs every test under Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build VDraw.slnx -c Release -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
# A fresh home and temp folder: Mono's file dialogs keep their last folder in ~/.mono and would start from a stale one.
scratch=$(mktemp -d)
trap 'rm -rf "$scratch"' EXIT
HOME="$scratch" TMPDIR="$scratch" MONO_IOMAP=all xvfb-run -a mono "$runner" tests/SelbeNo.VDraw.Tests/bin/Release/net48/SelbeNo.VDraw.Tests.dll -noshadow "$@"
