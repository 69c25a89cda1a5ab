/* Stand-in for the two user32.dll calls of SelveLia's Win32Helper, for machines without Windows.
 * The Windows window DC is a renderer that X11 lacks, so GetWindowDC answers 0 (no DC) and
 * Win32Helper.ResetBorderColor takes its own early return; ReleaseDC answers 0.
 * Built by SelveLia.csproj with gcc; Mono reaches it through the dllmap in SelveLia.dll.config. */
#include <stddef.h>

void *GetWindowDC(void *hWnd)
{
    return NULL;
}

int ReleaseDC(void *hWnd, void *hDC)
{
    return 0;
}
