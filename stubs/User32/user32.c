/* Stand-in for Microsoft's USER32 where there is none (Mono on Linux): the two calls with which LightApp's
   mainWindow adds "Debug..." to its system menu. A window's system menu is the window itself; appending an
   item to it succeeds when there is a menu. X11 draws no system menu, so nothing is shown.
   LightApp.csproj builds it with gcc as libuser32.so beside the program, and LightApp.exe.config maps
   USER32 to it. */

void *GetSystemMenu(void *window, int reset)
{
    (void)reset;
    return window;
}

int AppendMenuW(void *menu, unsigned int flags, unsigned long id, const unsigned short *item)
{
    (void)flags;
    (void)id;
    (void)item;
    return menu != 0;
}
