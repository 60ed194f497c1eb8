#!/usr/bin/env bash
# Runs a .NET Framework program under Debian's 32-bit Mono, where IntPtr.Size is 4:
#   bash run32.sh PROGRAM.exe [ARGUMENTS...]
# The first run downloads the runtime packages (i386 on x86_64, armhf on aarch64) into .mono32/; the
# class libraries come from the installed 64-bit mono-devel.
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)/.mono32"
if [ ! -x "$root/usr/bin/mono-sgen" ]; then
  case "$(uname -m)" in aarch64) arch=armhf ;; *) arch=i386 ;; esac
  mkdir -p "$root/debs"
  (cd "$root/debs" && apt-get download -q "mono-runtime-sgen:$arch" "mono-runtime-common:$arch" >&2)
  for deb in "$root"/debs/*.deb; do dpkg-deb -x "$deb" "$root"; done
  sed "s|\$mono_libdir|$root/usr/lib|g" "$root/etc/mono/config" > "$root/config"
fi
MONO_CONFIG="$root/config" exec "$root/usr/bin/mono-sgen" "$@"
