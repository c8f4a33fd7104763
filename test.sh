#!/usr/bin/env bash
# Builds everything and runs all tests (under Mono and Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build valvilin.slnx -v q -nologo
export MONO_IOMAP=all
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/Tests.dll -noshadow "$@"
