#!/bin/bash
# Builds everything and runs the tests inside the plant network, under Xvfb (needs root). The test projects run
# one after another; what one leaves running in the namespace is ended before the next starts (they share its
# ports and the HMI's single-instance name).
set -e
cd "$(dirname "$0")/.."
NS=${PLANT_NS:-cutlinc}
dotnet build FineLine.sln
tools/plantnet.sh
status=0
for project in tests/*/*.Tests.csproj; do
    ip netns exec "$NS" xvfb-run -a env MONO_IOMAP=all dotnet test "$project" --no-build "$@" || status=1
    ip netns pids "$NS" | xargs -r kill -9 2>/dev/null || true
done
exit $status
