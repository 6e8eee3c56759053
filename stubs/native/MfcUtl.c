/* Stand-in for the host's MFC utility library MfcUtl.dll: the function the parts call through
 * P/Invoke. Built by native.targets into libMfcUtl.so; a part maps "MfcUtl.dll" to it with a
 * <dllmap> in its <assembly>.dll.config.
 *
 * ShowHelp: the host opens its online help at the topic of the given help id. The host's help
 * files are not here, so the request is written to standard error. */
#include <stdio.h>

void ShowHelp(void *hwnd, unsigned int id)
{
    fprintf(stderr, "Help topic %u requested (window %p)\n", id, hwnd);
    fflush(stderr);
}
