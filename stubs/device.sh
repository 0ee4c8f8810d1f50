#!/bin/sh
# Starts the actuator stand-in (stubs/Device) on a virtual serial port: socat makes a raw
# pseudo-terminal, links it as COM3 (or the name given with --name) in the working folder, and joins
# it to the stand-in's standard input and output. Runs until stopped; the link goes with it.
# Usage: stubs/device.sh [--name COMx] [--model CODE] [--ai TENTHS] [--not-ready] [--as-fail] [--refuse-writes]
name=COM3
if [ "$1" = "--name" ]; then
	name=$2
	shift 2
fi
exe=$(dirname "$0")/Device/bin/Debug/net48/Device.exe
[ -f "$exe" ] || dotnet build "$(dirname "$0")/Device" >&2 || exit 1
exec socat pty,raw,echo=0,link="$name" EXEC:"mono $exe $*"
