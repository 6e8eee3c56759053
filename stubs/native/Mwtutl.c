/* Stand-in for the host's utility library Mwtutl.dll: the functions the parts call through
 * P/Invoke. Built by native.targets into libMwtutl.so; a part maps "Mwtutl.dll" to it with a
 * <dllmap> in its <assembly>.dll.config.
 *
 * hdwOpen/hdwClose/hdwFilelength/hdwRead/hdwAccess: the host's file functions, with the C
 * runtime's meaning (_open flags 0x1 write, 0x2 read/write, 0x8 append, 0x100 create, 0x200
 * truncate, 0x400 exclusive; access modes 0 exists, 2 write, 4 read, which also give a created
 * file's permissions). hdwRead ends the text it read with a NUL. Backslashes in file names are
 * taken as path separators.
 * GetPublicDocumentsPath: the user's documents folder ($XDG_DOCUMENTS_DIR, else ~/Documents) or,
 * for common, the folder shared with others ($XDG_PUBLICSHARE_DIR, else ~/Public), created if
 * missing.
 * GetIconHandle: the host's icon resources are not here, so no icon is found (-1, handle 0). */
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

static char *unixPath(const char *fileName)
{
    char *path = strdup(fileName), *p;
    for (p = path; *p; p++) if (*p == '\\') *p = '/';
    return path;
}

int hdwOpen(const char *fileName, int openMode, int accessMode)
{
    char *path = unixPath(fileName);
    int flags = (openMode & 0x2) ? O_RDWR : (openMode & 0x1) ? O_WRONLY : O_RDONLY;
    int fd;
    if (openMode & 0x8) flags |= O_APPEND;
    if (openMode & 0x100) flags |= O_CREAT;
    if (openMode & 0x200) flags |= O_TRUNC;
    if (openMode & 0x400) flags |= O_EXCL;
    fd = open(path, flags, ((accessMode & 4) ? 0444 : 0) | ((accessMode & 2) ? 0222 : 0));
    free(path);
    return fd;
}

int hdwClose(int handle)
{
    return close(handle);
}

int64_t hdwFilelength(int handle)
{
    struct stat st;
    return fstat(handle, &st) == 0 ? (int64_t)st.st_size : -1;
}

int hdwRead(int handle, char *buffer, uint32_t count)
{
    ssize_t n = read(handle, buffer, count);
    buffer[n > 0 ? n : 0] = '\0';
    return (int)n;
}

int hdwAccess(const char *fileName, int accessMode)
{
    char *path = unixPath(fileName);
    int result = access(path, accessMode & 6);
    free(path);
    return result;
}

void GetPublicDocumentsPath(int common, char *path, int size)
{
    const char *dir = getenv(common ? "XDG_PUBLICSHARE_DIR" : "XDG_DOCUMENTS_DIR");
    const char *home = getenv("HOME");
    if (dir && *dir)
        snprintf(path, size, "%s", dir);
    else
        snprintf(path, size, "%s/%s", home ? home : "", common ? "Public" : "Documents");
    mkdir(path, 0777);
}

int GetIconHandle(int resourceId, int width, int height, void **iconHandle)
{
    *iconHandle = NULL;
    return -1;
}

/* The look functions the ToolBox (014) asks for: the host's default look, base style 2 (Office
 * 2007; 0 is Explorer bar, 1 Outlook bar) in blue. Colours are Windows COLORREF values, 0x00BBGGRR. */

int GetBaseStyle(void) { return 2; }

int GetStyleColor1(void) { return 0x00F2D8BF; }          /* RGB(191, 216, 242) */

int GetStyleColor2(void) { return 0x00FFF4E8; }          /* RGB(232, 244, 255) */

int GetHighlightStyleColor1(void) { return 0x008CD5FF; } /* RGB(255, 213, 140) */

int GetHighlightStyleColor2(void) { return 0x00D1F0FF; } /* RGB(255, 240, 209) */

int GetNormalTextColor(void) { return 0x008B4215; }      /* RGB(21, 66, 139) */

int GetHighlightTextColor(void) { return 0x00000000; }   /* black */
