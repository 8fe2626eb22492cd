#!/bin/sh
# Starts the example dialog on a socat pty pair, with the device stand-in playing the chip on the
# other end. The image that the stand-in receives is written to /tmp/fw-line/image.bin.
#   example/start.sh Chip87J60|W78E365|Valens|TI_M4 [SWITCHCOMMANDHEX]
cd "$(dirname "$0")/.." || exit 1
dotnet build example -nologo -v q && dotnet build stubs/DeviceStandIn -nologo -v q || exit 1
line=/tmp/fw-line
mkdir -p $line
socat pty,raw,echo=0,link=$line/host,ignoreeof pty,raw,echo=0,link=$line/device &
socat_pid=$!
trap 'kill $socat_pid $standin_pid 2>/dev/null' EXIT
while [ ! -e $line/device ]; do sleep 0.1; done
stubs/pty/with-pty.sh mono stubs/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe "$1" $line/device $line/image.bin $2 &
standin_pid=$!
sleep 1
stubs/pty/with-pty.sh mono example/bin/Debug/net48/Example.exe "$1" $line/host 115200 $2
