/*
 * Stand-in for Windows' shell32 under Mono: SHGetFileInfoW names a file's type the way Windows
 * names an extension with no registered type, the extension in capitals and "-Datei" (".chm"
 * gives "CHM-Datei"). The build compiles it into libshell32.so beside EllaVex.exe.
 */
#include <stdint.h>

typedef uint16_t WCHAR;

typedef struct {
    void *hIcon;
    int iIcon;
    uint32_t dwAttributes;
    WCHAR szDisplayName[260];
    WCHAR szTypeName[80];
} SHFILEINFOW;

uintptr_t SHGetFileInfoW(const WCHAR *path, uint32_t attributes, SHFILEINFOW *info, uint32_t size, uint32_t flags)
{
    const WCHAR *extension = path;
    const char *suffix = "-Datei";
    int n = 0;
    for (const WCHAR *c = path; *c; c++)
        if (*c == '.') extension = c + 1;
    for (; *extension && n < 60; extension++)
        info->szTypeName[n++] = (*extension >= 'a' && *extension <= 'z') ? *extension - 'a' + 'A' : *extension;
    while (*suffix)
        info->szTypeName[n++] = (WCHAR)*suffix++;
    info->szTypeName[n] = 0;
    return 1;
}
