/* Stand-in for the modem-control lines (DTR, RTS, ...) of a real serial adapter, used with
 * the motor stand-in (motor_standin.sh). A pseudo-terminal has no such lines, and Mono's
 * SerialPort.Open fails on it ("Inappropriate ioctl for device") when it sets DTR and RTS.
 * Preloaded into mono, this makes those ioctls succeed on a terminal that lacks the lines,
 * keeping the line state in memory; real serial ports are not affected.
 *   gcc -shared -fPIC -o /tmp/cfc_ptymodem.so stubs/ptymodem.c -ldl
 *   LD_PRELOAD=/tmp/cfc_ptymodem.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int lines = 0;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *) = 0;
    va_list ap;
    void *arg;
    int result, err;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    err = errno;
    if (result == -1 && (err == ENOTTY || err == EINVAL) && isatty(fd)) {
        switch (request) {
        case TIOCMGET: *(int *)arg = lines; return 0;
        case TIOCMSET: lines = *(int *)arg; return 0;
        case TIOCMBIS: lines |= *(int *)arg; return 0;
        case TIOCMBIC: lines &= ~*(int *)arg; return 0;
        }
    }
    errno = err;
    return result;
}
