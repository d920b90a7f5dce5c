/*
 * Stand-in for user32.dll, the Windows window manager these machines lack. The library's calls
 * (AnimateWindow, GetComboBoxInfo, SendMessage with CB_SETCUEBANNER) return here instead of
 * throwing EntryPointNotFoundException; none of them has an effect, and each reports failure.
 */
#include <stdint.h>

int AnimateWindow(void *hwnd, int time, int flags) { (void)hwnd; (void)time; (void)flags; return 0; }
int GetComboBoxInfo(void *hwnd, void *info) { (void)hwnd; (void)info; return 0; }
intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, const void *lparam) { (void)hwnd; (void)msg; (void)wparam; (void)lparam; return 0; }
intptr_t SendMessageW(void *hwnd, int msg, intptr_t wparam, const void *lparam) { return SendMessage(hwnd, msg, wparam, lparam); }
