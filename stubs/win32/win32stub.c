/*
 * Stand-in for the Windows device host: the setupapi, cfgmgr32, winspool, user32, kernel32 and shell32
 * functions the programs P/Invoke, for Mono on Linux (mapped by <dllmap> in the programs' .config files).
 * setupapi/cfgmgr32/winspool report the stand-in machine of a device list file (devices.txt beside this
 * file, or the file named by SELROREX_DEVICE_LIST); class descriptions come from the Mono registry folder
 * (MONO_REGISTRY_PATH, else registry/ beside this file), as setupapi reads them from the registry.
 * Errors are set in errno, which Mono keeps for Marshal.GetLastWin32Error after a SetLastError import.
 * Build: stubs/win32/build.sh
 */
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#ifndef STUB_DIR
#define STUB_DIR "."
#endif

typedef uint32_t DWORD;
typedef int BOOL;
typedef uint16_t WCHAR;
typedef uint8_t BYTE;
typedef int32_t HRESULT;
typedef DWORD CONFIGRET;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { DWORD cbSize; GUID ClassGuid; DWORD DevInst; uintptr_t Reserved; } SP_DEVINFO_DATA;
typedef struct { DWORD FileTimeLow, FileTimeHigh; } FILETIME;
typedef struct {
    char *pServerName, *pPrinterName, *pShareName, *pPortName, *pDriverName, *pComment, *pLocation;
    void *pDevMode;
    char *pSepFile, *pPrintProcessor, *pDatatype, *pParameters;
    void *pSecurityDescriptor;
    DWORD Attributes, Priority, DefaultPriority, StartTime, UntilTime, Status, cJobs, AveragePPM;
} PRINTER_INFO_2A;
typedef struct {
    DWORD cVersion;
    WCHAR *pName, *pEnvironment, *pDriverPath, *pDataFile, *pConfigFile, *pHelpFile, *pDependentFiles,
        *pMonitorName, *pDefaultDataType, *pszzPreviousNames;
    FILETIME ftDriverDate;
    uint64_t dwlDriverVersion;
    WCHAR *pszMfgName, *pszOEMUrl, *pszHardwareID, *pszProvider;
} DRIVER_INFO_6W;
typedef struct {
    DWORD dwOSVersionInfoSize, dwMajorVersion, dwMinorVersion, dwBuildNumber, dwPlatformId;
    WCHAR szCSDVersion[128];
    uint16_t wServicePackMajor, wServicePackMinor, wSuiteMask;
    BYTE wProductType, wReserved;
} OSVERSIONINFOEXW;

#define TRUE 1
#define FALSE 0
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_DATA 13
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_LEVEL 124
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_INVALID_USER_BUFFER 1784
#define ERROR_INVALID_CLASS ((int)0xE0000209)
#define ERROR_NO_SUCH_DEVINST ((int)0xE000020B)
#define CR_SUCCESS 0
#define CR_INVALID_DEVNODE 5
#define CR_NO_SUCH_DEVNODE 13
#define S_OK 0
#define E_INVALIDARG ((HRESULT)0x80070057)
#define E_FAIL ((HRESULT)0x80004005)
#define DIGCF_PRESENT 2
#define PRINTER_ENUM_LOCAL 2
#define PRINTER_ENUM_CONNECTIONS 4
#define PRINTER_ATTRIBUTE_NETWORK 0x10
#define PRINTER_ATTRIBUTE_LOCAL 0x40
#define ROOT_DEVINST 1
#define HANDLE_MAGIC 0x44455653u

/* Fields of the device list lines (field 0 is the kind). */
enum { D_PRESENT = 1, D_ID, D_HWIDS, D_COMPAT, D_CLASS, D_GUID, D_DESC, D_FRIENDLY, D_MFG, D_DRIVER, D_SERVICE };
enum { P_NAME = 1, P_DRIVER, P_PORT, P_ATTRS, P_ENV, P_CVERSION, P_HWID, P_MFG, P_PROVIDER, P_DATE, P_VERSION, P_FILE };
enum { O_VERSION = 1, O_PRODUCT };
#define MAXREC 64
#define MAXF 16

/* The stand-in machine as read from the device list; a device's DevInst is its line order + 2 (1 is the root). */
typedef struct {
    DWORD magic;
    char *text;
    int n;
    char *f[MAXREC][MAXF];
    int count;             /* the members of a device information set */
    int member[MAXREC];
} Machine;

static const char *F(Machine *m, int r, int i) { return m->f[r][i] ? m->f[r][i] : ""; }
static int is_kind(Machine *m, int r, const char *kind) { return strcmp(F(m, r, 0), kind) == 0; }

static Machine *load_machine(void)
{
    const char *path = getenv("SELROREX_DEVICE_LIST");
    char def[4096];
    if (!path || !*path) {
        snprintf(def, sizeof def, "%s/devices.txt", STUB_DIR);
        path = def;
    }
    FILE *fp = fopen(path, "rb");
    if (!fp) { errno = ERROR_FILE_NOT_FOUND; return NULL; }
    Machine *m = calloc(1, sizeof *m);
    size_t cap = 4096, len = 0, got;
    m->text = malloc(cap + 1);
    while ((got = fread(m->text + len, 1, cap - len, fp)) > 0)
        if ((len += got) == cap) m->text = realloc(m->text, (cap *= 2) + 1);
    fclose(fp);
    m->text[len] = 0;
    m->magic = HANDLE_MAGIC;
    char *save = NULL;
    for (char *line = strtok_r(m->text, "\r\n", &save); line && m->n < MAXREC; line = strtok_r(NULL, "\r\n", &save)) {
        if (*line == '#' || !*line) continue;
        int k = 0;
        for (char *p = line; k < MAXF; k++) {
            m->f[m->n][k] = p;
            if (!(p = strchr(p, '|'))) break;
            *p++ = 0;
        }
        m->n++;
    }
    return m;
}

static void free_machine(Machine *m) { if (m) { m->magic = 0; free(m->text); free(m); } }

static DWORD devinst_of(Machine *m, int r)
{
    DWORD d = ROOT_DEVINST;
    for (int i = 0; i <= r; i++) if (is_kind(m, i, "device")) d++;
    return d;
}

static int parse_guid(const char *s, GUID *g)
{
    unsigned d4[8];
    memset(g, 0, sizeof *g);
    if (sscanf(s, "{%8x-%4hx-%4hx-%2x%2x-%2x%2x%2x%2x%2x%2x}", &g->d1, &g->d2, &g->d3,
               &d4[0], &d4[1], &d4[2], &d4[3], &d4[4], &d4[5], &d4[6], &d4[7]) != 11) return 0;
    for (int i = 0; i < 8; i++) g->d4[i] = (uint8_t)d4[i];
    return 1;
}

static void guid_text(const GUID *g, char *s)
{
    sprintf(s, "{%08x-%04x-%04x-%02x%02x-%02x%02x%02x%02x%02x%02x}", g->d1, g->d2, g->d3,
            g->d4[0], g->d4[1], g->d4[2], g->d4[3], g->d4[4], g->d4[5], g->d4[6], g->d4[7]);
}

/* Copies a UTF-8 string to UTF-16 (dst may be NULL to count); returns the count of WCHARs with the NUL. */
static size_t to_wide(const char *s, WCHAR *dst)
{
    size_t n = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        uint32_t c = *p++;
        int extra = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (extra) c &= 0x3F >> extra;
        while (extra-- > 0 && (*p & 0xC0) == 0x80) c = (c << 6) | (*p++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            if (dst) dst[n] = (WCHAR)(0xD800 + (c >> 10));
            n++;
            c = 0xDC00 + (c & 0x3FF);
        }
        if (dst) dst[n] = (WCHAR)c;
        n++;
    }
    if (dst) dst[n] = 0;
    return n + 1;
}

static BOOL fail(int error) { errno = error; return FALSE; }

/* Copies a (multi-)string of len bytes into a caller buffer of size bytes. */
static BOOL copy_out(const char *value, DWORD len, BYTE *buf, DWORD size, DWORD *required)
{
    if (required) *required = len;
    if (!buf || size < len) return fail(ERROR_INSUFFICIENT_BUFFER);
    memcpy(buf, value, len);
    return TRUE;
}

/* ---- setupapi ---- */

/* The Enumerator argument is not read: the caller's import passes it as a 32-bit integer 0. The callers ask
   for all classes (DIGCF_ALLCLASSES), so the class GUID is not read either. */
Machine *SetupDiGetClassDevsA(const GUID *ClassGuid, const char *Enumerator, void *hwndParent, DWORD Flags)
{
    (void)ClassGuid; (void)Enumerator; (void)hwndParent;
    Machine *m = load_machine();
    if (!m) return (Machine *)(intptr_t)-1;
    for (int r = 0; r < m->n; r++) {
        if (!is_kind(m, r, "device")) continue;
        if ((Flags & DIGCF_PRESENT) && strcmp(F(m, r, D_PRESENT), "1") != 0) continue;
        m->member[m->count++] = r;
    }
    return m;
}

static Machine *check_set(Machine *m)
{
    if (!m || m == (Machine *)(intptr_t)-1 || m->magic != HANDLE_MAGIC) { errno = ERROR_INVALID_HANDLE; return NULL; }
    return m;
}

BOOL SetupDiEnumDeviceInfo(Machine *set, DWORD MemberIndex, SP_DEVINFO_DATA *data)
{
    if (!check_set(set)) return FALSE;
    if (!data || data->cbSize != sizeof(SP_DEVINFO_DATA)) return fail(ERROR_INVALID_USER_BUFFER);
    if (MemberIndex >= (DWORD)set->count) return fail(ERROR_NO_MORE_ITEMS);
    int r = set->member[MemberIndex];
    parse_guid(F(set, r, D_GUID), &data->ClassGuid);
    data->DevInst = devinst_of(set, r);
    data->Reserved = (uintptr_t)r;
    return TRUE;
}

BOOL SetupDiDestroyDeviceInfoList(Machine *set)
{
    if (!check_set(set)) return FALSE;
    free_machine(set);
    return TRUE;
}

static int member_row(Machine *set, SP_DEVINFO_DATA *data)
{
    if (!check_set(set)) return -1;
    for (int i = 0; data && i < set->count; i++)
        if (devinst_of(set, set->member[i]) == data->DevInst) return set->member[i];
    errno = ERROR_NO_SUCH_DEVINST;
    return -1;
}

/* PropertyRegDataType is not written: the caller's import passes it as a 32-bit integer 0. */
BOOL SetupDiGetDeviceRegistryPropertyA(Machine *set, SP_DEVINFO_DATA *data, DWORD Property, DWORD *PropertyRegDataType,
                                       BYTE *PropertyBuffer, DWORD PropertyBufferSize, DWORD *RequiredSize)
{
    static const int fields[] = { D_DESC, D_HWIDS, D_COMPAT, -1, D_SERVICE, -1, -1, D_CLASS, D_GUID, D_DRIVER, -1, D_MFG, D_FRIENDLY };
    (void)PropertyRegDataType;
    int r = member_row(set, data);
    if (r < 0) return FALSE;
    if (Property >= sizeof fields / sizeof *fields || fields[Property] < 0 || !*F(set, r, fields[Property]))
        return fail(ERROR_INVALID_DATA);
    const char *value = F(set, r, fields[Property]);
    size_t len = strlen(value) + 1;
    if (Property != 1 && Property != 2) return copy_out(value, (DWORD)len, PropertyBuffer, PropertyBufferSize, RequiredSize);
    char multi[2048];   /* REG_MULTI_SZ: the ';'-separated IDs, each NUL-ended, then a closing NUL */
    if (len + 1 > sizeof multi) return fail(ERROR_INVALID_DATA);
    memcpy(multi, value, len);
    for (char *p = multi; *p; p++) if (*p == ';') *p = 0;
    multi[len] = 0;
    return copy_out(multi, (DWORD)len + 1, PropertyBuffer, PropertyBufferSize, RequiredSize);
}

BOOL SetupDiGetDeviceInstanceIdA(Machine *set, SP_DEVINFO_DATA *data, char *DeviceInstanceId, DWORD DeviceInstanceIdSize, DWORD *RequiredSize)
{
    int r = member_row(set, data);
    if (r < 0) return FALSE;
    const char *id = F(set, r, D_ID);
    return copy_out(id, (DWORD)strlen(id) + 1, (BYTE *)DeviceInstanceId, DeviceInstanceIdSize, RequiredSize);
}

/* The class GUID comes by value: the caller's import passes a Guid, not a pointer. The description is the
   default value of the class key in the Mono registry folder (values.xml). */
BOOL SetupDiGetClassDescriptionA(GUID ClassGuid, char *ClassDescription, DWORD ClassDescriptionSize, DWORD *RequiredSize)
{
    const char *reg = getenv("MONO_REGISTRY_PATH");
    char guid[40], path[4096], xml[8192];
    guid_text(&ClassGuid, guid);
    snprintf(path, sizeof path, "%s/LocalMachine/system/currentcontrolset/control/class/%s/values.xml",
             reg && *reg ? reg : STUB_DIR "/registry", guid);
    FILE *fp = fopen(path, "rb");
    if (!fp) return fail(ERROR_INVALID_CLASS);
    size_t len = fread(xml, 1, sizeof xml - 1, fp);
    fclose(fp);
    xml[len] = 0;
    char *start = strstr(xml, "<value name=\"\"");
    char *end;
    if (!start || !(start = strchr(start, '>')) || !(end = strstr(++start, "</value>"))) return fail(ERROR_INVALID_CLASS);
    *end = 0;
    return copy_out(start, (DWORD)(end - start) + 1, (BYTE *)ClassDescription, ClassDescriptionSize, RequiredSize);
}

/* ---- cfgmgr32 ---- */

/* The callers locate the root node (a NULL device ID); other nodes are not looked up. */
CONFIGRET CM_Locate_DevNodeW(DWORD *pdnDevInst, const WCHAR *pDeviceID, DWORD ulFlags)
{
    (void)ulFlags;
    if (pDeviceID && *pDeviceID) return CR_NO_SUCH_DEVNODE;
    *pdnDevInst = ROOT_DEVINST;
    return CR_SUCCESS;
}

/* The device list is read afresh by every enumeration, so only the node is checked here. */
CONFIGRET CM_Reenumerate_DevNode(DWORD dnDevInst, DWORD ulFlags)
{
    (void)ulFlags;
    return dnDevInst == ROOT_DEVINST ? CR_SUCCESS : CR_INVALID_DEVNODE;
}

/* ---- winspool ---- */

static int printer_listed(Machine *m, int r, DWORD flags)
{
    DWORD attrs = (DWORD)strtoul(F(m, r, P_ATTRS), NULL, 0);
    return is_kind(m, r, "printer") && (((flags & PRINTER_ENUM_LOCAL) && (attrs & PRINTER_ATTRIBUTE_LOCAL)) ||
                                        ((flags & PRINTER_ENUM_CONNECTIONS) && (attrs & PRINTER_ATTRIBUTE_NETWORK)));
}

/* Copies a string to *out (the strings follow the records) and moves *out past it. */
static char *put_narrow(char **out, const char *s)
{
    char *at = *out;
    *out = stpcpy(at, s) + 1;
    return at;
}

BOOL EnumPrintersA(DWORD Flags, char *Name, DWORD Level, BYTE *pPrinterEnum, DWORD cbBuf, DWORD *pcbNeeded, DWORD *pcReturned)
{
    (void)Name;
    if (Level != 2) return fail(ERROR_INVALID_LEVEL);
    Machine *m = load_machine();
    if (!m) return FALSE;
    DWORD count = 0, needed = 0;
    for (int r = 0; r < m->n; r++)
        if (printer_listed(m, r, Flags) && ++count)
            needed += sizeof(PRINTER_INFO_2A) + strlen(F(m, r, P_NAME)) + strlen(F(m, r, P_PORT)) + strlen(F(m, r, P_DRIVER)) + 3 + 9 + 4;
    *pcbNeeded = needed;
    *pcReturned = 0;
    if (cbBuf < needed || (needed && !pPrinterEnum)) { free_machine(m); return fail(ERROR_INSUFFICIENT_BUFFER); }
    PRINTER_INFO_2A *info = (PRINTER_INFO_2A *)pPrinterEnum;
    char *strings = (char *)(info + count);
    memset(info, 0, count * sizeof *info);
    for (int r = 0, i = 0; r < m->n; r++) {
        if (!printer_listed(m, r, Flags)) continue;
        info[i].pPrinterName = put_narrow(&strings, F(m, r, P_NAME));
        info[i].pPortName = put_narrow(&strings, F(m, r, P_PORT));
        info[i].pDriverName = put_narrow(&strings, F(m, r, P_DRIVER));
        info[i].pPrintProcessor = put_narrow(&strings, "winprint");
        info[i].pDatatype = put_narrow(&strings, "RAW");
        info[i].Attributes = (DWORD)strtoul(F(m, r, P_ATTRS), NULL, 0);
        info[i++].Priority = 1;
    }
    *pcReturned = count;
    free_machine(m);
    return TRUE;
}

/* M-D-YYYY (the registry's DriverDate form) as a FILETIME at midnight UTC. */
static FILETIME file_time(const char *date)
{
    int mo = 0, d = 0, y = 0;
    FILETIME ft = { 0, 0 };
    if (sscanf(date, "%d-%d-%d", &mo, &d, &y) != 3) return ft;
    y -= mo <= 2;
    long era = y / 400, yoe = y - era * 400, doy = (153 * (mo + (mo > 2 ? -3 : 9)) + 2) / 5 + d - 1;
    long days = era * 146097 + yoe * 365 + yoe / 4 - yoe / 100 + doy - 719468 + 134774;  /* days since 1601-01-01 */
    uint64_t t = (uint64_t)days * 864000000000ULL;
    ft.FileTimeLow = (DWORD)t;
    ft.FileTimeHigh = (DWORD)(t >> 32);
    return ft;
}

static int driver_listed(Machine *m, int r, const char *env)
{
    return is_kind(m, r, "printer") && strcasecmp(env, F(m, r, P_ENV)) == 0;
}

/* Writes the strings of a driver record at out (out NULL: only counts them); returns the WCHARs used. */
static size_t driver_strings(Machine *m, int r, DRIVER_INFO_6W *info, WCHAR *out)
{
    const char *values[] = { F(m, r, P_DRIVER), F(m, r, P_ENV), F(m, r, P_FILE), "RAW", F(m, r, P_MFG), F(m, r, P_HWID), F(m, r, P_PROVIDER) };
    WCHAR **slots[] = { &info->pName, &info->pEnvironment, &info->pDriverPath, &info->pDefaultDataType, &info->pszMfgName, &info->pszHardwareID, &info->pszProvider };
    size_t total = 0;
    for (int i = 0; i < 7; i++) {
        *slots[i] = NULL;
        if (!*values[i]) continue;
        if (out) *slots[i] = out + total;
        total += to_wide(values[i], out ? out + total : NULL);
    }
    return total;
}

/* The caller's import (EntryPoint "EnumPrinterDrivers", CharSet.Auto) binds this plain name under Mono with
   narrow string arguments, while its DRIVER_INFO_6 records are Unicode: so records as EnumPrinterDriversW. */
BOOL EnumPrinterDrivers(char *pName, char *pEnvironment, DWORD Level, BYTE *pDriverInfo, DWORD cbBuf, DWORD *pcbNeeded, DWORD *pcReturned)
{
    (void)pName;
    if (Level != 6) return fail(ERROR_INVALID_LEVEL);
    Machine *m = load_machine();
    if (!m) return FALSE;
    const char *env = pEnvironment ? pEnvironment : "Windows x64";
    DWORD count = 0, needed = 0;
    DRIVER_INFO_6W scratch;
    for (int r = 0; r < m->n; r++)
        if (driver_listed(m, r, env) && ++count)
            needed += sizeof(DRIVER_INFO_6W) + 2 * driver_strings(m, r, &scratch, NULL);
    *pcbNeeded = needed;
    *pcReturned = 0;
    if (cbBuf < needed || (needed && !pDriverInfo)) { free_machine(m); return fail(ERROR_INSUFFICIENT_BUFFER); }
    DRIVER_INFO_6W *info = (DRIVER_INFO_6W *)pDriverInfo;
    WCHAR *strings = (WCHAR *)(info + count);
    memset(info, 0, count * sizeof *info);
    for (int r = 0, i = 0; r < m->n; r++) {
        if (!driver_listed(m, r, env)) continue;
        unsigned v[4] = { 0, 0, 0, 0 };
        sscanf(F(m, r, P_VERSION), "%u.%u.%u.%u", &v[0], &v[1], &v[2], &v[3]);
        info[i].cVersion = (DWORD)strtoul(F(m, r, P_CVERSION), NULL, 10);
        info[i].ftDriverDate = file_time(F(m, r, P_DATE));
        info[i].dwlDriverVersion = ((uint64_t)v[0] << 48) | ((uint64_t)v[1] << 32) | ((uint64_t)v[2] << 16) | v[3];
        strings += driver_strings(m, r, &info[i++], strings);
    }
    *pcReturned = count;
    free_machine(m);
    return TRUE;
}

/* ---- user32 ---- */

/* FindWindowA: the top-level X window (a child of the root window) of that caption, through libX11 loaded at run
   time; other windows are not placed or messaged. */
typedef unsigned long XID;
void *FindWindowA(const char *lpClassName, const char *lpWindowName)
{
    static void *x11;
    void *(*open_display)(const char *); int (*close_display)(void *); XID (*default_root)(void *);
    int (*query_tree)(void *, XID, XID *, XID *, XID **, unsigned int *); int (*fetch_name)(void *, XID, char **); int (*xfree)(void *);
    void *display; XID root, parent, *children = NULL, found = 0; unsigned int count = 0, i;
    (void)lpClassName;
    if (!lpWindowName || (!x11 && !(x11 = dlopen("libX11.so.6", RTLD_LAZY)))) return NULL;
    open_display = dlsym(x11, "XOpenDisplay"); close_display = dlsym(x11, "XCloseDisplay"); default_root = dlsym(x11, "XDefaultRootWindow");
    query_tree = dlsym(x11, "XQueryTree"); fetch_name = dlsym(x11, "XFetchName"); xfree = dlsym(x11, "XFree");
    if (!open_display || !(display = open_display(NULL))) return NULL;
    if (query_tree(display, default_root(display), &root, &parent, &children, &count))
    {
        for (i = 0; i < count && !found; i++)
        {
            char *name = NULL;
            if (fetch_name(display, children[i], &name) && name) { if (!strcmp(name, lpWindowName)) found = children[i]; xfree(name); }
        }
        if (children) xfree(children);
    }
    close_display(display);
    return (void *)(uintptr_t)found;
}
BOOL GetWindowPlacement(void *hWnd, void *lpwndpl) { (void)hWnd; (void)lpwndpl; return fail(ERROR_INVALID_WINDOW_HANDLE); }
BOOL SetWindowPlacement(void *hWnd, const void *lpwndpl) { (void)hWnd; (void)lpwndpl; return fail(ERROR_INVALID_WINDOW_HANDLE); }
BOOL SetForegroundWindow(void *hWnd) { (void)hWnd; return FALSE; }
intptr_t SendMessageA(void *hWnd, DWORD Msg, uintptr_t wParam, intptr_t lParam) { (void)hWnd; (void)Msg; (void)wParam; (void)lParam; return 0; }

/* ---- kernel32 ---- */

/* The version of the stand-in machine: its "os|major.minor.build|product type" line. */
BOOL GetVersionExW(OSVERSIONINFOEXW *info)
{
    if (!info || info->dwOSVersionInfoSize != sizeof *info) return fail(ERROR_INSUFFICIENT_BUFFER);
    Machine *m = load_machine();
    int r = 0;
    while (m && r < m->n && !is_kind(m, r, "os")) r++;
    if (!m || r == m->n) { free_machine(m); return fail(ERROR_FILE_NOT_FOUND); }
    memset(info, 0, sizeof *info);
    info->dwOSVersionInfoSize = sizeof *info;
    sscanf(F(m, r, O_VERSION), "%u.%u.%u", &info->dwMajorVersion, &info->dwMinorVersion, &info->dwBuildNumber);
    info->dwPlatformId = 2;  /* VER_PLATFORM_WIN32_NT */
    info->wProductType = (BYTE)atoi(F(m, r, O_PRODUCT));
    free_machine(m);
    return TRUE;
}

/* ---- shell32 ---- */

static int home_folder(char *path, size_t size, const char *sub)
{
    const char *home = getenv("HOME");
    return home && *home && (size_t)snprintf(path, size, "%s/%s", home, sub) < size;
}

/* FOLDERID_Downloads is $HOME/Downloads; the path is malloc'd UTF-16 (Mono's FreeCoTaskMem is free()). */
HRESULT SHGetKnownFolderPath(const GUID *rfid, DWORD dwFlags, void *hToken, WCHAR **ppszPath)
{
    static const GUID downloads = { 0x374DE290, 0x123F, 0x4565, { 0x91, 0x64, 0x39, 0xC4, 0x92, 0x5E, 0x46, 0x7B } };
    char path[4096];
    (void)dwFlags; (void)hToken;
    *ppszPath = NULL;
    if (!rfid || memcmp(rfid, &downloads, sizeof downloads) != 0) return E_INVALIDARG;
    if (!home_folder(path, sizeof path, "Downloads")) return E_FAIL;
    *ppszPath = malloc(to_wide(path, NULL) * sizeof(WCHAR));
    to_wide(path, *ppszPath);
    return S_OK;
}

/* CSIDL_PERSONAL is $HOME/Documents, written into a MAX_PATH buffer. */
HRESULT SHGetFolderPathW(void *hwnd, int csidl, void *hToken, DWORD dwFlags, WCHAR *pszPath)
{
    char path[4096];
    (void)hwnd; (void)hToken; (void)dwFlags;
    if ((csidl & 0xFF) != 0x0005) return E_INVALIDARG;
    if (!home_folder(path, sizeof path, "Documents") || to_wide(path, NULL) > 260) return E_FAIL;
    to_wide(path, pszPath);
    return S_OK;
}

