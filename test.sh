#!/usr/bin/env bash
# Builds everything and runs all tests (under Mono and Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build valvilin.slnx -v q -nologo
export MONO_IOMAP=all
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# The tests run as a new user, with no settings saved by an earlier run.
HOME=$(mktemp -d) xvfb-run -a mono "$runner" bin/Tests.dll -noshadow "$@"
