#!/bin/sh
# Starts or stops the stand-in for the motor controllers (devices), motor_standin.py,
# behind a pseudo-terminal made by socat and linked as a serial port name that the
# program lists (Mono lists /dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM*; creating the link
# in /dev needs root).
#   stubs/motor_standin.sh start   # returns once the port and the state file exist
#   stubs/motor_standin.sh stop
# Mono's SerialPort cannot open a pseudo-terminal by itself (it has no DTR/RTS lines),
# so start builds ptymodem.c into /tmp/cfc_ptymodem.so; run mono with
#   LD_PRELOAD=/tmp/cfc_ptymodem.so
# CFC_MOTOR_PORT: link name (default /dev/ttyUSB0).
# CFC_MOTOR_STATE: state file with position and last Arduino command (default /tmp/cfc_motor_state).
PORT=${CFC_MOTOR_PORT:-/dev/ttyUSB0}
STATE=${CFC_MOTOR_STATE:-/tmp/cfc_motor_state}
PIDFILE=/tmp/cfc_motor_standin_$(basename "$PORT").pid
DIR=$(cd "$(dirname "$0")" && pwd)

case "$1" in
start)
    gcc -shared -fPIC -o /tmp/cfc_ptymodem.so "$DIR/ptymodem.c" -ldl || exit 1
    rm -f "$STATE"
    CFC_MOTOR_STATE="$STATE" socat PTY,link="$PORT",raw,echo=0 \
        EXEC:"python3 $DIR/motor_standin.py",pty,raw,echo=0 \
        </dev/null >/tmp/cfc_motor_standin.log 2>&1 &
    echo $! > "$PIDFILE"
    i=0
    while [ ! -e "$PORT" ] || [ ! -e "$STATE" ]; do
        i=$((i + 1))
        if [ $i -gt 50 ]; then echo "motor stand-in did not start" >&2; exit 1; fi
        sleep 0.1
    done
    ;;
stop)
    if [ -f "$PIDFILE" ]; then
        kill "$(cat "$PIDFILE")"
        rm -f "$PIDFILE"
        i=0
        while [ -e "$PORT" ] && [ $i -lt 50 ]; do i=$((i + 1)); sleep 0.1; done
    fi
    ;;
*)
    echo "usage: $0 start|stop" >&2
    exit 2
    ;;
esac
