#!/bin/sh
# Starts the program with its stand-ins: the motor controllers (motor_standin.sh), the camera
# (frames from the folder in CFC_CAMERA_FRAMES) and a local update server that serves
# stubs/update/Version.txt on 127.0.0.1:8765 (point the setting updateURL there). Arguments go to
# the program, e.g.: sh stubs/start.sh 1 EN /path/to/base/dir
# Set CFC_DISPLAY_WRAPPER="" on a desktop; by default it runs in a virtual display (xvfb-run -a).
DIR=$(cd "$(dirname "$0")" && pwd)
sh "$DIR/motor_standin.sh" start || exit 1
python3 -m http.server 8765 --bind 127.0.0.1 --directory "$DIR/update" >/tmp/cfc_update_server.log 2>&1 &
SERVER=$!
LD_PRELOAD=/tmp/cfc_ptymodem.so MONO_IOMAP=all ${CFC_DISPLAY_WRAPPER-xvfb-run -a} \
    mono "$DIR/../src/bin/Release/net48/CineFrameCatcher.exe" "$@"
kill $SERVER
sh "$DIR/motor_standin.sh" stop
