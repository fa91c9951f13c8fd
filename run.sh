#!/usr/bin/env bash
# Installs what is missing (as root), builds the solution, then:
#   ./run.sh test      runs the tests inside the test network, under xvfb-run
#   ./run.sh start     starts NetworkDiscovery.exe inside the test network with two stand-in devices
#   ./run.sh example   runs the MiroMex example against one stand-in device
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || ! command -v xauth >/dev/null || ! command -v ip >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb xauth iproute2
fi
dotnet build NetworkDiscovery.slnx
# The program multicasts from every adapter: it runs only inside the test network's namespace.
case "${1:-}" in
    test) stubs/testnet.sh xvfb-run -a dotnet test NetworkDiscovery.slnx --no-build ;;
    start)
        program="mono NetworkDiscovery/src/bin/Debug/net48/NetworkDiscovery.exe"
        if [ -n "${DISPLAY:-}" ]; then stubs/testnet.sh $program; else stubs/testnet.sh xvfb-run -a $program; fi ;;
    example) stubs/testnet.sh sh -c 'mono MiroMex/example/bin/Debug/net48/MiroMexExample.exe "$ND_DEVICE1"' ;;
    *) echo "usage: $0 test|start|example" >&2; exit 2 ;;
esac
