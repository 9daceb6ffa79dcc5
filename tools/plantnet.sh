#!/bin/bash
# Makes the plant network used for runs and tests: a network namespace "cutlinc" that holds the
# adapter "CutLinc" (10.77.0.1/24, multicast on, the discovery group routed through it) and its
# veth peer. It stands in for the CutLinc device network of a plant; all traffic stays inside it.
# Idempotent; needs root. Run a program in it with: ip netns exec cutlinc <command>
set -e
NS=${PLANT_NS:-cutlinc}
ip netns list | grep -qw "$NS" || ip netns add "$NS"
if ! ip -n "$NS" link show CutLinc >/dev/null 2>&1; then
    ip link add CutLinc netns "$NS" type veth peer name plantpeer netns "$NS"
    ip -n "$NS" addr add 10.77.0.1/24 dev CutLinc
    ip -n "$NS" addr add 10.77.0.2/24 dev plantpeer
fi
ip -n "$NS" link set lo up
ip -n "$NS" link set CutLinc multicast on up
ip -n "$NS" link set plantpeer multicast on up
ip -n "$NS" route replace 224.0.0.0/4 dev CutLinc
