/*
 * Stand-in for the Windows API (user32, kernel32, shell32, wtsapi32) on a machine without
 * Windows, mapped in by the <dllmap> entries of the kiosk's config. It exports each entry point
 * that the kiosk's own code calls and answers as a machine with no other windows, desktops or
 * input would: no window is found, nothing is switched, shown or changed, no key or mouse is
 * used, and the keyboard layout is US English. One call works for real: CreateProcessW starts
 * the program on this machine (fork and exec; the desktop and window state are ignored) and
 * hands back its process id.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <signal.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/syscall.h>
#include <sys/wait.h>
#include <unistd.h>

typedef int32_t BOOL;
typedef void *HANDLE;
typedef uint16_t WCHAR;

/* ---- user32: windows ---- */

HANDLE FindWindow(const void *className, const void *windowName) { return NULL; }
HANDLE FindWindowW(const WCHAR *className, const WCHAR *windowName) { return NULL; }
HANDLE GetWindow(HANDLE hWnd, uint32_t cmd) { return NULL; }
HANDLE GetAncestor(HANDLE hWnd, uint32_t flags) { return NULL; }
HANDLE GetForegroundWindow(void) { return NULL; }
BOOL SetForegroundWindow(HANDLE hWnd) { return 0; }
BOOL BringWindowToTop(HANDLE hWnd) { return 0; }
BOOL ShowWindow(HANDLE hWnd, int32_t cmdShow) { return 0; }
BOOL SetWindowPos(HANDLE hWnd, HANDLE after, int32_t x, int32_t y, int32_t cx, int32_t cy, uint32_t flags) { return 0; }
BOOL GetWindowPlacement(HANDLE hWnd, void *placement) { return 0; }
BOOL IsWindowVisible(HANDLE hWnd) { return 0; }
BOOL IsWindowEnabled(HANDLE hWnd) { return 0; }
BOOL EnableWindow(HANDLE hWnd, BOOL enable) { return 0; }
BOOL IsIconic(HANDLE hWnd) { return 0; }
intptr_t SendMessage(HANDLE hWnd, uint32_t msg, uintptr_t wParam, intptr_t lParam) { return 0; }
BOOL PostMessageW(HANDLE hWnd, uint32_t msg, uintptr_t wParam, intptr_t lParam) { return 0; }
BOOL AttachThreadInput(uint32_t attach, uint32_t attachTo, BOOL doAttach) { return 0; }

uint32_t GetWindowThreadProcessId(HANDLE hWnd, uint32_t *processId)
{
    if (processId)
        *processId = 0;
    return 0;
}

BOOL GetWindowRect(HANDLE hWnd, int32_t rect[4])
{
    memset(rect, 0, 4 * sizeof(int32_t));
    return 0;
}

int32_t GetWindowTextLengthW(HANDLE hWnd) { return 0; }

int32_t GetWindowTextW(HANDLE hWnd, WCHAR *text, int32_t maxCount)
{
    if (text && maxCount > 0)
        text[0] = 0;
    return 0;
}

int32_t GetClassNameW(HANDLE hWnd, WCHAR *className, int32_t maxCount)
{
    if (className && maxCount > 0)
        className[0] = 0;
    return 0;
}

/* No windows, so the callback is never called. */
BOOL EnumWindows(void *callback, intptr_t lParam) { return 1; }
BOOL EnumChildWindows(HANDLE parent, void *callback, intptr_t lParam) { return 1; }

/* ---- user32: menus ---- */

HANDLE GetMenu(HANDLE hWnd) { return NULL; }
HANDLE GetSubMenu(HANDLE hMenu, int32_t position) { return NULL; }
int32_t GetMenuItemCount(HANDLE hMenu) { return -1; }
BOOL RemoveMenu(HANDLE hMenu, uint32_t position, uint32_t flags) { return 0; }
BOOL DrawMenuBar(HANDLE hWnd) { return 0; }
BOOL SetMenuItemInfoW(HANDLE hMenu, uint32_t item, BOOL byPosition, void *info) { return 0; }

int32_t GetMenuStringW(HANDLE hMenu, uint32_t item, WCHAR *text, int32_t maxCount, uint32_t flags)
{
    if (text && maxCount > 0)
        text[0] = 0;
    return 0;
}

/* ---- user32: desktops, screen, input, session ---- */

HANDLE OpenDesktopW(const WCHAR *name, uint32_t flags, BOOL inherit, uint32_t access) { return NULL; }
HANDLE CreateDesktopW(const WCHAR *name, void *device, void *devMode, uint32_t flags, uint32_t access, void *sa) { return NULL; }
BOOL SwitchDesktop(HANDLE desktop) { return 0; }
BOOL SystemParametersInfoW(uint32_t action, uint32_t param, void *value, uint32_t winIni) { return 0; }
BOOL ExitWindowsEx(uint32_t flags, uint32_t reason) { return 0; }

BOOL GetCursorPos(int32_t point[2])
{
    point[0] = point[1] = 0;
    return 0;
}

int16_t GetAsyncKeyState(int32_t key) { return 0; }
BOOL GetLastInputInfo(void *info) { return 0; }

/* US English: language 0x0409 in both words. */
HANDLE GetKeyboardLayout(uint32_t threadId) { return (HANDLE)(intptr_t)0x04090409; }

/* ---- shell32, wtsapi32 ---- */

uint32_t SHAppBarMessage(uint32_t message, void *data) { return 0; }
BOOL WTSDisconnectSession(HANDLE server, int32_t sessionId, BOOL wait) { return 0; }

/* ---- kernel32 ---- */

uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

HANDLE OpenProcess(uint32_t access, BOOL inherit, uint32_t processId)
{
    errno = EACCES;
    return NULL;
}

BOOL QueryFullProcessImageNameW(HANDLE process, uint32_t flags, WCHAR *name, uint32_t *size)
{
    errno = EBADF;
    return 0;
}

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

/* Paths have no other short form here: the long path is copied. */
uint32_t GetShortPathNameW(const WCHAR *longPath, WCHAR *shortPath, uint32_t size)
{
    size_t n = wlen(longPath);
    if (!shortPath || size <= n)
        return (uint32_t)n + 1;
    memcpy(shortPath, longPath, (n + 1) * sizeof(WCHAR));
    return (uint32_t)n;
}

static char *to_utf8(const WCHAR *s)
{
    if (!s)
        return NULL;
    size_t n = wlen(s);
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *p++ = (char)c;
        } else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* Splits a command line into arguments by the Windows rules: blanks part them outside double
 * quotes, 2n backslashes before a quote give n backslashes and the quote opens or closes,
 * 2n+1 give n backslashes and a literal quote. Works in place; the array is null-terminated. */
static char **split_args(char *line)
{
    char **argv = calloc(strlen(line) / 2 + 2, sizeof(char *));
    int argc = 0;
    char *in = line, *out = line;
    while (*in) {
        while (*in == ' ' || *in == '\t')
            in++;
        if (!*in)
            break;
        /* Writing never overtakes reading, so the arguments can be built in place. */
        char *start = out;
        int quoted = 0;
        while (*in && (quoted || (*in != ' ' && *in != '\t'))) {
            size_t slashes = 0;
            while (in[slashes] == '\\')
                slashes++;
            if (in[slashes] == '"') {
                for (size_t k = 0; k < slashes / 2; k++)
                    *out++ = '\\';
                if (slashes % 2)
                    *out++ = '"';
                else
                    quoted = !quoted;
                in += slashes + 1;
            } else if (slashes) {
                for (size_t k = 0; k < slashes; k++)
                    *out++ = '\\';
                in += slashes;
            } else {
                *out++ = *in++;
            }
        }
        int more = *in != 0;
        *out++ = 0;
        if (more)
            in++;
        argv[argc++] = start;
    }
    return argv;
}

static void report(int fd, int value)
{
    ssize_t written = write(fd, &value, sizeof value);
    (void)written;
}

typedef struct {
    HANDLE hProcess;
    HANDLE hThread;
    uint32_t dwProcessId;
    uint32_t dwThreadId;
} PROCESS_INFORMATION;

/* Waits for a started program's end, so that it leaves no zombie and its process is seen to
 * have exited. */
static void *reap(void *pid)
{
    waitpid((pid_t)(intptr_t)pid, NULL, 0);
    return NULL;
}

/* The only handles handed out are those of CreateProcessW. As on Windows, a started program
 * that ends stays until its process handle (its process id) is closed; the thread handle (the
 * id negated) holds nothing. */
BOOL CloseHandle(HANDLE handle)
{
    pthread_t reaper;
    if ((intptr_t)handle > 0 && pthread_create(&reaper, NULL, reap, handle) == 0)
        pthread_detach(reaper);
    return 1;
}

/* Starts the program and returns once it runs (or failed to start, errno telling why). Its main
 * thread's id equals its process id. */
BOOL CreateProcessW(const WCHAR *applicationName, WCHAR *commandLine, void *processAttributes,
                    void *threadAttributes, BOOL inheritHandles, uint32_t creationFlags,
                    void *environment, const WCHAR *currentDirectory, void *startupInfo,
                    PROCESS_INFORMATION *processInformation)
{
    char *path = to_utf8(applicationName);
    char *line = to_utf8(commandLine ? commandLine : applicationName);
    char *dir = to_utf8(currentDirectory);
    char **argv = line ? split_args(line) : calloc(1, sizeof(char *));
    const char *file = path ? path : argv[0];
    int errPipe[2];
    pid_t pid = -1;
    int error = 0;
    if (!file) {
        error = ENOENT;
    } else if (pipe2(errPipe, O_CLOEXEC) != 0) {
        error = errno;
    } else {
        pid = fork();
        if (pid == 0) {
            sigset_t none;
            sigemptyset(&none);
            sigprocmask(SIG_SETMASK, &none, NULL);
            signal(SIGPIPE, SIG_DFL);
            if (!dir || chdir(dir) == 0) {
                if (path)
                    execv(file, argv);
                else
                    execvp(file, argv);
            }
            report(errPipe[1], errno);
            _exit(127);
        }
        close(errPipe[1]);
        if (pid < 0) {
            error = errno;
        } else if (read(errPipe[0], &error, sizeof error) == sizeof error) {
            /* Data on the pipe means exec failed; it closes without data when exec succeeds. */
            waitpid(pid, NULL, 0);
        } else {
            error = 0;
        }
        close(errPipe[0]);
    }
    free(argv);
    free(path);
    free(line);
    free(dir);
    if (error) {
        errno = error;
        return 0;
    }
    processInformation->hProcess = (HANDLE)(intptr_t)pid;
    processInformation->hThread = (HANDLE)(intptr_t)-pid;
    processInformation->dwProcessId = (uint32_t)pid;
    processInformation->dwThreadId = (uint32_t)pid;
    return 1;
}
