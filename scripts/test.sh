#!/bin/bash
# Builds everything and runs all tests (xunit under Mono, Xvfb for the Windows Forms parts) on
# fresh MariaDB databases.
set -e
cd "$(dirname "$0")/.."
bash scripts/setup.sh
dotnet build -nologo -v q ComSuite.sln
PACKAGES="$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')"
MONO_IOMAP=all xvfb-run -a mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
  tests/ComSuite.Tests/bin/Debug/net48/ComSuite.Tests.dll -parallel none -noshadow
