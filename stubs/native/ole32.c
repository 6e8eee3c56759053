/* Stand-in for the Windows ole32.dll structured storage functions that the parts call through
 * P/Invoke and Mono lacks. Built by native.targets into libole32.so; a part maps "ole32.dll" to it
 * with a <dllmap> in its <assembly>.dll.config.
 *
 * StgIsStorageFile: S_OK when the file begins with the compound file signature, S_FALSE when it
 * does not, STG_E_FILENOTFOUND when it can't be read.
 * StgOpenStorage: opens a compound file and hands out a COM object for it (IUnknown, also answering
 * to IStorage) that holds the file open until its last Release; other interfaces are refused.
 * File names are UTF-16; backslashes are taken as path separators. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define S_OK 0
#define S_FALSE 1
#define E_NOINTERFACE ((int32_t)0x80004002)
#define STG_E_FILENOTFOUND ((int32_t)0x80030002)
#define STG_E_FILEALREADYEXISTS ((int32_t)0x80030050)

typedef struct Storage Storage;
typedef struct {
    int32_t (*QueryInterface)(Storage *self, const uint8_t *iid, void **object);
    uint32_t (*AddRef)(Storage *self);
    uint32_t (*Release)(Storage *self);
} StorageVtbl;
struct Storage { const StorageVtbl *vtbl; uint32_t refs; FILE *file; };

/* IID_IUnknown {00000000-0000-0000-C000-000000000046}, IID_IStorage {0000000B-...}: byte 0 differs. */
static const uint8_t iidTail[15] = { 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46 };

static char *toPath(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    while (s[n]) n++;
    out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint16_t c = s[i] == '\\' ? '/' : s[i];
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = (char)(0xC0 | (c >> 6)); out[o++] = (char)(0x80 | (c & 0x3F)); }
        else { out[o++] = (char)(0xE0 | (c >> 12)); out[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); out[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[o] = '\0';
    return out;
}

static int32_t openCompoundFile(const uint16_t *fileName, FILE **file)
{
    static const uint8_t signature[8] = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };
    uint8_t head[8];
    char *path = toPath(fileName);
    *file = fopen(path, "rb");
    free(path);
    if (!*file) return STG_E_FILENOTFOUND;
    if (fread(head, 1, 8, *file) == 8 && memcmp(head, signature, 8) == 0) return S_OK;
    fclose(*file);
    *file = NULL;
    return S_FALSE;
}

int32_t StgIsStorageFile(const uint16_t *fileName)
{
    FILE *file;
    int32_t result = openCompoundFile(fileName, &file);
    if (file) fclose(file);
    return result;
}

static uint32_t addRef(Storage *self) { return ++self->refs; }

static uint32_t release(Storage *self)
{
    uint32_t refs = --self->refs;
    if (refs == 0) { fclose(self->file); free(self); }
    return refs;
}

static int32_t queryInterface(Storage *self, const uint8_t *iid, void **object)
{
    if ((iid[0] == 0x00 || iid[0] == 0x0B) && memcmp(iid + 1, iidTail, 15) == 0) {
        *object = self;
        addRef(self);
        return S_OK;
    }
    *object = NULL;
    return E_NOINTERFACE;
}

static const StorageVtbl storageVtbl = { queryInterface, addRef, release };

int32_t StgOpenStorage(const uint16_t *fileName, void *priority, uint32_t mode, void *snbExclude, uint32_t reserved, Storage **storage)
{
    FILE *file;
    int32_t result = openCompoundFile(fileName, &file);
    *storage = NULL;
    if (result == S_FALSE) return STG_E_FILEALREADYEXISTS;
    if (result != S_OK) return result;
    *storage = malloc(sizeof **storage);
    (*storage)->vtbl = &storageVtbl;
    (*storage)->refs = 1;
    (*storage)->file = file;
    return S_OK;
}
