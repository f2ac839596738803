/* Stand-in für kernel32.dll (Windows-API, unter Mono nicht vorhanden): nur die Funktion, die die
 * Play- und Einstellungen-Seite für den RAM-Regler aufrufen. stubs/start.sh baut sie und bindet sie
 * über eine Mono-Konfiguration (MONO_CONFIG) ein. */
#include <unistd.h>

int GetPhysicallyInstalledSystemMemory(long long *totalMemoryKb)
{
    long pages = sysconf(_SC_PHYS_PAGES), size = sysconf(_SC_PAGESIZE);
    if (pages <= 0 || size <= 0)
        return 0;
    *totalMemoryKb = (long long)pages * size / 1024;
    return 1;
}
