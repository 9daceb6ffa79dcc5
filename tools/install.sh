#!/bin/bash
# Installs what the build, the programs and the tests need where it is missing (Debian, root).
set -e
pkgs=""
command -v mono >/dev/null 2>&1 || pkgs="$pkgs mono-complete"
command -v monodis >/dev/null 2>&1 || pkgs="$pkgs mono-utils"
command -v xvfb-run >/dev/null 2>&1 || pkgs="$pkgs xvfb xauth"
ls /usr/lib/libgdiplus.so* /usr/lib/*/libgdiplus.so* 2>/dev/null | grep -q . || pkgs="$pkgs libgdiplus"
command -v ip >/dev/null 2>&1 || pkgs="$pkgs iproute2"
if [ -n "$pkgs" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $pkgs
fi
