#!/bin/sh
# Builds the pty modem-control shim (ptyioctl.c) if needed and runs the given command with it
# preloaded, so that Mono's SerialPort can open either end of a socat pty pair.
here=$(cd "$(dirname "$0")" && pwd)
[ -f "$here/ptyioctl.so" ] || gcc -shared -fPIC -O2 -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl || exit 1
LD_PRELOAD="$here/ptyioctl.so" exec "$@"
