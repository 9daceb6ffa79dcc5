#!/bin/bash
# Builds everything and runs the tests inside the plant network, under Xvfb (needs root).
set -e
cd "$(dirname "$0")/.."
dotnet build FineLine.sln
tools/plantnet.sh
ip netns exec "${PLANT_NS:-cutlinc}" xvfb-run -a env MONO_IOMAP=all dotnet test FineLine.sln --no-build -m:1 "$@"
