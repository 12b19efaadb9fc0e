/* Stand-in for the two Windows libraries the gate calls (User32.dll and Kernel32.dll), so that
 * MenuTracker and WindowUpdater run on this platform. The host sets the menu state and reads the
 * window updates through the cadhost_* functions. */
#define _GNU_SOURCE
#include <stdint.h>
#include <unistd.h>
#include <sys/syscall.h>

typedef struct { uint32_t cbSize; uint32_t flags; } gui_thread_info_head;

static volatile uint32_t menu_flags;
static volatile intptr_t last_updated_window;
static volatile int32_t window_updates;

/* Kernel32.dll */
uint32_t GetCurrentThreadId(void) { return (uint32_t)syscall(SYS_gettid); }

/* User32.dll: the menu state of the host's GUI thread; the host is single-threaded for its GUI. */
int32_t GetGUIThreadInfo(uint32_t thread_id, gui_thread_info_head *info)
{
    if (info == 0 || info->cbSize < sizeof(gui_thread_info_head)) return 0;
    (void)thread_id;
    info->flags = menu_flags;
    return 1;
}

/* User32.dll: records that the window was repainted. */
int32_t UpdateWindow(intptr_t window)
{
    if (window == 0) return 0;
    last_updated_window = window;
    __atomic_add_fetch(&window_updates, 1, __ATOMIC_SEQ_CST);
    return 1;
}

void cadhost_set_menu_flags(uint32_t flags) { menu_flags = flags; }
int32_t cadhost_window_updates(void) { return __atomic_load_n(&window_updates, __ATOMIC_SEQ_CST); }
intptr_t cadhost_last_updated_window(void) { return last_updated_window; }
