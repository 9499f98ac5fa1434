/*
 * Stand-in for the parts of Windows' user32.dll and kernel32.dll that the ticker calls and Mono
 * lacks. Built as libuser32.so beside the assemblies; Mono finds user32.dll imports there, and the
 * program's App.config maps kernel32.dll to it.
 *
 * It keeps each window's extended style, one low-level keyboard hook and a table of keys that are
 * down. StubKeyEvent, which Windows does not have, plays the keyboard: it sets the key in the
 * table and calls the stored hook on the caller's thread, as Windows calls a low-level hook.
 */
#include <stdint.h>
#include <string.h>

#define WM_KEYDOWN 0x0100
#define WM_KEYUP 0x0101
#define MAX_WINDOWS 256

typedef intptr_t (*HOOKPROC)(int nCode, intptr_t wParam, intptr_t lParam);

typedef struct
{
    uint32_t vkCode;
    uint32_t scanCode;
    uint32_t flags;
    uint32_t time;
    uintptr_t dwExtraInfo;
} KBDLLHOOKSTRUCT;

static struct { intptr_t hWnd; int32_t exStyle; } s_windows[MAX_WINDOWS];
static int s_iWindows;
static HOOKPROC s_hook;
static unsigned char s_keys[256];

/* Returns the slot of hWnd, adding it (style 0) when it is new; the oldest is reused when full. */
static int FindWindowSlot(intptr_t hWnd)
{
    int i;
    for (i = 0; i < s_iWindows; i++)
    {
        if (s_windows[i].hWnd == hWnd)
        {
            return i;
        }
    }
    i = (s_iWindows < MAX_WINDOWS) ? s_iWindows++ : 0;
    s_windows[i].hWnd = hWnd;
    s_windows[i].exStyle = 0;
    return i;
}

/* Only the extended style (GWL_EXSTYLE) is kept; every index shares it. */
int32_t GetWindowLong(intptr_t hWnd, int nIndex)
{
    return s_windows[FindWindowSlot(hWnd)].exStyle;
}

int32_t SetWindowLong(intptr_t hWnd, int nIndex, int32_t dwNewLong)
{
    int i = FindWindowSlot(hWnd);
    int32_t previous = s_windows[i].exStyle;
    s_windows[i].exStyle = dwNewLong;
    return previous;
}

intptr_t SetWindowsHookEx(int idHook, HOOKPROC lpfn, intptr_t hInstance, int threadId)
{
    s_hook = lpfn;
    return 1;
}

int UnhookWindowsHookEx(intptr_t hHook)
{
    s_hook = 0;
    return 1;
}

intptr_t CallNextHookEx(intptr_t hHook, int nCode, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

/* The high bit tells that the key is down. */
int16_t GetAsyncKeyState(int vKey)
{
    return (vKey >= 0 && vKey < 256 && s_keys[vKey]) ? (int16_t)0x8000 : 0;
}

intptr_t GetModuleHandle(const char *lpModuleName)
{
    return 1;
}

void StubKeyEvent(int vk, int fDown)
{
    KBDLLHOOKSTRUCT kbd;

    s_keys[vk & 0xFF] = fDown ? 1 : 0;
    if (s_hook)
    {
        memset(&kbd, 0, sizeof(kbd));
        kbd.vkCode = (uint32_t)vk;
        s_hook(0, fDown ? WM_KEYDOWN : WM_KEYUP, (intptr_t)&kbd);
    }
}
