#!/usr/bin/env python3
# Stand-in for the motor controllers (devices): a Trinamic StepRocker answering TMCL
# binary commands, and the Arduino board answering its text move command.
# It talks on stdin/stdout, which socat connects to a pseudo-terminal whose link
# name (e.g. /dev/ttyUSB0) the program lists as a COM port; see motor_standin.sh.
# The current state is written to the file named by CFC_MOTOR_STATE
# (default /tmp/cfc_motor_state) as key=value lines, so a test can read it.
#
# TMCL: 9-byte command (module, command, type, motor, 4-byte big-endian value,
# checksum = sum of the first 8 bytes mod 256) gets a 9-byte reply (reply address 2,
# module, status, command, 4-byte value, checksum). Status 100 = ok, 1 = wrong
# checksum, 2 = unknown command, 3 = wrong type, 4 = wrong motor.
# A move takes MOVE_SECONDS: MVP sets the target position and replies with it; the
# actual position (GAP 1) reaches the target when that time is over. GAP 0 returns
# the target, other GAP types and SAP the stored parameters.
# Arduino: a line starting with a letter, e.g. "FF0000250040120\n" (step type F/H/M,
# direction F/B, 6-digit step count, 4-digit rpm, 2-digit delay, torque flag),
# is answered with "OK <command>\r\n" (or "ERR <command>\r\n" if it does not parse).

import os
import select
import struct
import time

STATE_FILE = os.environ.get("CFC_MOTOR_STATE", "/tmp/cfc_motor_state")

state = {"position": 0, "target": 0, "arduino_command": "",
         "arduino_moves": 0, "arduino_steps": 0}
params = {}
MOVE_SECONDS = 0.2
move_ends = 0.0


def actual_position():
    if time.time() >= move_ends and state["position"] != state["target"]:
        state["position"] = state["target"]
        write_state()
    return state["position"]


def write_state():
    lines = ["%s=%s" % (k, v) for k, v in state.items()]
    lines += ["param_%d=%d" % (k, v) for k, v in sorted(params.items())]
    tmp = STATE_FILE + ".tmp"
    with open(tmp, "w") as f:
        f.write("\n".join(lines) + "\n")
    os.replace(tmp, STATE_FILE)


def tmcl_reply(module, command, status, value):
    frame = bytes([2, module, status, command]) + struct.pack(">i", value)
    return frame + bytes([sum(frame) % 256])


def tmcl(frame):
    global move_ends
    module, command, ctype, motor = frame[0], frame[1], frame[2], frame[3]
    value = struct.unpack(">i", frame[4:8])[0]
    if sum(frame[:8]) % 256 != frame[8]:
        return tmcl_reply(module, command, 1, 0)
    if command not in (4, 5, 6):
        return tmcl_reply(module, command, 2, 0)
    if motor != 0:
        return tmcl_reply(module, command, 4, 0)
    if command == 4:                      # MVP: 0 absolute, 1 relative
        if ctype == 0:
            state["target"] = value
        elif ctype == 1:
            state["target"] = state["target"] + value
        else:
            return tmcl_reply(module, command, 3, 0)
        move_ends = time.time() + MOVE_SECONDS
        write_state()
        return tmcl_reply(module, command, 100, state["target"])
    if command == 5:                      # SAP
        if ctype == 0:
            state["target"] = state["position"] = value
        elif ctype == 1:
            state["position"] = value
        else:
            params[ctype] = value
        write_state()
        return tmcl_reply(module, command, 100, value)
    if ctype == 0:                        # GAP
        return tmcl_reply(module, command, 100, state["target"])
    if ctype == 1:
        return tmcl_reply(module, command, 100, actual_position())
    return tmcl_reply(module, command, 100, params.get(ctype, 0))


def arduino(line):
    cmd = line.strip()
    ok = (len(cmd) >= 12 and cmd[0] in "FHM" and cmd[1] in "FB"
          and cmd[2:8].isdigit())
    state["arduino_command"] = cmd
    if ok:
        steps = int(cmd[2:8])
        state["arduino_moves"] += 1
        state["arduino_steps"] += steps if cmd[1] == "F" else -steps
    write_state()
    return (("OK " if ok else "ERR ") + cmd + "\r\n").encode("ascii", "replace")


def main():
    write_state()
    buf = b""
    while True:
        # A partial frame that is not completed within half a second is dropped.
        ready, _, _ = select.select([0], [], [], 0.5 if buf else None)
        if not ready:
            buf = b""
            continue
        data = os.read(0, 256)
        if not data:
            break
        buf += data
        while buf:
            if 65 <= buf[0] <= 90:            # an upper-case letter: Arduino text line
                end = buf.find(b"\n")
                if end < 0:
                    break
                line, buf = buf[:end], buf[end + 1:]
                os.write(1, arduino(line.decode("ascii", "replace")))
            elif buf[0] in b"\r\n":
                buf = buf[1:]
            elif len(buf) >= 9:
                frame, buf = buf[:9], buf[9:]
                os.write(1, tmcl(frame))
            else:
                break


if __name__ == "__main__":
    main()
