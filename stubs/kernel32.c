/*
 * Stand-in for the library loading of Windows' kernel32, built as libkernel32.so so that
 * DllImport("kernel32") finds it through LD_LIBRARY_PATH: LoadLibrary, FreeLibrary and
 * GetProcAddress over dlopen, dlclose and dlsym.
 */
#include <dlfcn.h>
#include <string.h>

void *LoadLibraryA(const char *filename)
{
    return dlopen(filename, RTLD_NOW | RTLD_LOCAL);
}

void *LoadLibrary(const char *filename)
{
    return LoadLibraryA(filename);
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}

/* ELF symbols carry no stdcall decoration, so "_Name@16" is looked up as "Name". */
void *GetProcAddress(void *module, const char *procname)
{
    char name[256];
    const char *start = procname[0] == '_' ? procname + 1 : procname;
    size_t length = strcspn(start, "@");

    if (length >= sizeof name)
        return NULL;
    memcpy(name, start, length);
    name[length] = 0;
    return dlsym(module, name);
}
