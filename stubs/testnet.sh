#!/usr/bin/env bash
# The project's own test network: network namespaces joined by veth links, with one stand-in
# device (StandInDevice, built beforehand) in each device namespace. Runs the given command in the
# program's namespace, with ND_DEVICE1 and ND_DEVICE2 (host:port of the devices' HTTP servers) and
# ND_SILENT (an address where no device answers) set, then removes everything.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
device=$here/StandInDevice/bin/Debug/net48/StandInDevice.exe
port=8080

cleanup() {
    for ns in nd-prog nd-dev1 nd-dev2; do
        if ip netns list | grep -qw "$ns"; then
            ip netns pids "$ns" | xargs -r kill 2>/dev/null || true
            ip netns del "$ns"
        fi
    done
}
cleanup
trap cleanup EXIT

ip netns add nd-prog
ip -n nd-prog link set lo up
for i in 1 2; do
    ip netns add nd-dev$i
    ip -n nd-dev$i link set lo up
    ip link add nd-prog$i netns nd-prog type veth peer name nd-dev$i netns nd-dev$i
    ip -n nd-prog addr add 10.77.$i.1/24 dev nd-prog$i
    # Mono lists an adapter's multicast addresses only when they are interface addresses, and UDP
    # skips adapters that list none.
    ip -n nd-prog addr add 224.0.0.1/32 dev nd-prog$i autojoin
    ip -n nd-prog link set nd-prog$i up
    ip -n nd-dev$i addr add 10.77.$i.2/24 dev nd-dev$i
    ip -n nd-dev$i link set nd-dev$i up
done

ip netns exec nd-dev1 mono "$device" $port devicetype=Controller devicename=Boiler-room supplier=Obvilor \
    ipaddress=10.77.1.2 serialnumber=SN1001 swversion=2.1.0 applicationversion=1.4 ip6address=fe80::1 \
    macaddress=02:00:00:00:01:02 gateway=10.77.1.1 netmask=255.255.255.0 accessip=10.77.1.2/web &
ip netns exec nd-dev2 mono "$device" $port devicetype=Sensor supplier=Obvilor \
    ipaddress=10.77.2.2 serialnumber=SN2002 swversion=1.0.3 applicationversion=0.9 ip6address=fe80::2 \
    macaddress=02:00:00:00:02:02 gateway=10.77.2.1 netmask=255.255.255.0 accessip=10.77.2.2/web &

export ND_DEVICE1=10.77.1.2:$port ND_DEVICE2=10.77.2.2:$port ND_SILENT=10.77.1.3
for address in $ND_DEVICE1 $ND_DEVICE2; do
    for try in $(seq 100); do
        ip netns exec nd-prog bash -c "exec 3<>/dev/tcp/${address/:/\/}" 2>/dev/null && break
        sleep 0.1
    done
done
ip netns exec nd-prog "$@"
