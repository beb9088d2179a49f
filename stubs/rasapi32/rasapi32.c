/*
 * Stand-in for Windows' Remote Access Service library (rasapi32.dll), which this machine
 * lacks: RasEnumEntriesW only, the one export the plug-in calls to list dial-up entries.
 * It lists the entry names of a phonebook file, the text file Windows keeps them in (one
 * "[Entry name]" section per entry). The default phonebook is the file named by the
 * environment variable BELVENEX_RAS_PHONEBOOK; without it, or without the file, there are no
 * entries, as on a Windows machine with no phonebook. The plug-in names no other phonebook, so
 * the phonebook argument is not read.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERROR_SUCCESS 0
#define ERROR_BUFFER_TOO_SMALL 603
#define ERROR_INVALID_SIZE 632
#define RAS_MaxEntryName 256
#define MAX_PATH 260
#define MAX_ENTRIES 1024

static int read_entries(const char *path, char names[][RAS_MaxEntryName + 1])
{
    char line[1024];
    int count = 0;
    FILE *f = path ? fopen(path, "r") : NULL;
    if (!f)
        return 0;
    while (count < MAX_ENTRIES && fgets(line, sizeof line, f)) {
        char *start = line, *end;
        while (*start == ' ' || *start == '\t')
            start++;
        end = start + strlen(start);
        while (end > start && (end[-1] == '\n' || end[-1] == '\r' || end[-1] == ' ' || end[-1] == '\t'))
            *--end = '\0';
        if (*start != '[' || end - start < 3 || end[-1] != ']')
            continue;
        end[-1] = '\0';
        snprintf(names[count++], RAS_MaxEntryName + 1, "%s", start + 1);
    }
    fclose(f);
    return count;
}

/* The caller marshals each RASENTRYNAME (dwSize, szEntryName[257], dwFlags, szPhonebook[261])
 * with dwSize set; its characters are one byte (ANSI layout) or two (Unicode layout), which
 * dwSize tells. */
uint32_t RasEnumEntriesW(const uint16_t *reserved, const uint16_t *phonebook, unsigned char *entries,
                         int32_t *lpcb, int32_t *lpcEntries)
{
    static char names[MAX_ENTRIES][RAS_MaxEntryName + 1];
    int32_t size, i, n;
    int wide;
    (void)reserved;
    (void)phonebook;

    if (!entries || !lpcb || !lpcEntries)
        return ERROR_INVALID_SIZE;
    memcpy(&size, entries, sizeof size);
    if (size < 4 + RAS_MaxEntryName + 1)
        return ERROR_INVALID_SIZE;
    wide = size >= 4 + 2 * (RAS_MaxEntryName + 1) + 4 + 2 * (MAX_PATH + 1);

    n = read_entries(getenv("BELVENEX_RAS_PHONEBOOK"), names);

    *lpcEntries = n;
    if (*lpcb < n * size) {
        *lpcb = n * size;
        return ERROR_BUFFER_TOO_SMALL;
    }
    *lpcb = n * size;
    for (i = 0; i < n; i++) {
        unsigned char *entry = entries + (size_t)i * size;
        const unsigned char *name = (const unsigned char *)names[i];
        size_t k;
        memset(entry + 4, 0, size - 4);
        for (k = 0; name[k]; k++) {
            if (wide)
                entry[4 + 2 * k] = name[k];
            else
                entry[4 + k] = name[k];
        }
    }
    return ERROR_SUCCESS;
}
