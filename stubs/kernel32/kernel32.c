/*
 * libkernel32.so: stands in for the two Windows kernel32.dll functions the
 * C# code imports (NativeMethods in NativeLibrary.cs / Global.2.cs /
 * NativeMethods.cs) to load and free NSCore.dll:
 *   IntPtr LoadLibrary(string path)   -> dlopen(path, RTLD_NOW), NULL on failure
 *   bool   FreeLibrary(IntPtr handle) -> dlclose(handle), nonzero on success
 * A '\' in the path is read as '/'. Build: gcc -shared -fPIC ... -ldl
 */
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

void *LoadLibrary(const char *path)
{
    char buf[4096];
    void *h;
    char *c;

    if (!path || strlen(path) >= sizeof buf)
        return NULL;
    strcpy(buf, path);
    for (c = buf; *c; c++)
        if (*c == '\\')
            *c = '/';
    h = dlopen(buf, RTLD_NOW);
    if (!h)
        fprintf(stderr, "LoadLibrary: %s\n", dlerror());
    return h;
}

int FreeLibrary(void *handle)
{
    return handle && dlclose(handle) == 0;
}
