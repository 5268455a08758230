/*
 * Stand-in for a serial line's modem control on a pseudo-terminal, loaded with LD_PRELOAD.
 * Mono's SerialPort.Open sets DTR/RTS with TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC, which a pty
 * refuses with ENOTTY. Only where the real call fails that way, the line bits are kept here.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int line_bits;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request) {
    case TIOCMGET: *(int *)arg = line_bits; return 0;
    case TIOCMSET: line_bits = *(int *)arg; return 0;
    case TIOCMBIS: line_bits |= *(int *)arg; return 0;
    case TIOCMBIC: line_bits &= ~*(int *)arg; return 0;
    default: return result;
    }
}
