/* Stand-in for Windows' shell32.dll, as the settings tool calls it: its Form_Load asks
 * IsUserAnAdmin (a P/Invoke in ServiceSettingForm.cs) whether the user runs it with
 * administrator rights, and only adds a warning to its status text when not. There is no
 * shell32 here; Mono finds this library, libshell32.so beside the tool, for "shell32.dll".
 * On this machine the administrator is root: the answer is whether the effective user is root. */
#include <unistd.h>

int IsUserAnAdmin(void)
{
    return geteuid() == 0;
}
