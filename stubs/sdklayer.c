/*
 * Plain stand-in for sdklayer.dll, which can't be had here. It cleans and defragments nothing: it
 * keeps a small simulated system in memory, so that what comes back is computed from the caller's
 * masks and polls. Item n of a scan is bit n - 1 of its mask; an item has a problem until a cleaner
 * fixes it, and at the start every odd-numbered item has one.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <time.h>

enum { tsReady, tsPreparing, tsWorking, tsDone };

/* One pass over the items of a mask, moved on one item by each status poll. */
typedef struct
{
    uint64_t mask;
    int next, done, total, state;
} Walk;

typedef struct
{
    const char *item;
    uint64_t defragMask;
    uint64_t problems, detected, fixes;
    int last;
    Walk scan, clean;
} Task;

#define FIRST_PROBLEMS 0x5555555555555555ULL

static Task tasks[4] =
{
    { "Registry item", 0, FIRST_PROBLEMS },
    { "Disk item", 0, FIRST_PROBLEMS },
    { "Fragmented file", 0x3F, FIRST_PROBLEMS },
    { "Registry hive", 0xF, FIRST_PROBLEMS }
};

typedef struct
{
    struct tm time;
    int changes;
    uint64_t fixes[4];
    uint16_t description[128];
} Item;

static int initialized, sessionOpen, itemCount;
static struct tm sessionTime;
static uint16_t sessionName[128];
static Item items[64];

static void put_text(uint16_t *buffer, int32_t size, const char *text)
{
    int i = 0;
    for (; text[i] && i < size - 1; i++)
        buffer[i] = (uint8_t)text[i];
    if (size > 0)
        buffer[i] = 0;
}

static void copy_wide(uint16_t *to, int32_t size, const uint16_t *from)
{
    int i = 0;
    for (; from && from[i] && i < size - 1; i++)
        to[i] = from[i];
    to[i] = 0;
}

static void walk_start(Walk *w, uint64_t mask)
{
    w->mask = mask;
    w->next = w->done = 0;
    w->total = __builtin_popcountll(mask);
    w->state = tsPreparing;
}

/* Moves a running walk on one item and returns its bit, or -1 when it moved none. */
static int walk_step(Walk *w)
{
    if (w->state != tsPreparing && w->state != tsWorking)
        return -1;
    while (w->next < 64 && !(w->mask >> w->next & 1))
        w->next++;
    if (w->next == 64)
    {
        w->state = tsDone;
        return -1;
    }
    w->done++;
    w->state = w->done == w->total ? tsDone : tsWorking;
    return w->next++;
}

static void walk_stop(Walk *w)
{
    if (w->state == tsPreparing || w->state == tsWorking)
        w->state = tsDone;
}

static uint8_t walk_progress(const Walk *w)
{
    if (w->total == 0)
        return w->state == tsDone ? 100 : 0;
    return (uint8_t)(w->done * 100 / w->total);
}

static void scan_start(Task *t, uint64_t mask)
{
    if (!initialized)
        return;
    walk_start(&t->scan, mask);
    t->detected = 0;
    t->last = 0;
}

static void scan_status(Task *t, uint8_t *progress, uint16_t *buffer, int32_t bufferSize,
                        int32_t *totalScanned, int32_t *totalDetected, int32_t *taskState)
{
    char name[64] = "";
    int bit = walk_step(&t->scan);
    if (bit >= 0)
    {
        t->last = bit + 1;
        if (t->problems >> bit & 1)
            t->detected |= 1ULL << bit;
    }
    if (t->last)
        snprintf(name, sizeof name, "%s %d", t->item, t->last);
    put_text(buffer, bufferSize, name);
    *progress = walk_progress(&t->scan);
    *totalScanned = t->scan.done;
    *totalDetected = __builtin_popcountll(t->detected);
    *taskState = t->scan.state;
}

static void clean_start(Task *t)
{
    if (initialized)
        walk_start(&t->clean, t->detected & t->problems);
}

static void clean_status(Task *t, uint8_t *progress, int32_t *taskState)
{
    int bit = walk_step(&t->clean);
    if (bit >= 0)
    {
        t->problems &= ~(1ULL << bit);
        if (sessionOpen)
            t->fixes |= 1ULL << bit;
    }
    *progress = walk_progress(&t->clean);
    *taskState = t->clean.state;
}

void InitializeSDKLayer(void)
{
    initialized = 1;
}

void FinalizeSDKLayer(void)
{
    initialized = 0;
    for (int i = 0; i < 4; i++)
    {
        memset(&tasks[i].scan, 0, sizeof(Walk));
        memset(&tasks[i].clean, 0, sizeof(Walk));
        tasks[i].detected = 0;
        tasks[i].last = 0;
    }
}

int32_t RunningInsideVirtualMachine(void)
{
    char line[8192];
    int found = 0;
    FILE *f = fopen("/proc/cpuinfo", "r");
    if (!f)
        return 0;
    while (!found && fgets(line, sizeof line, f))
        found = strncmp(line, "flags", 5) == 0 && (strstr(line, " hypervisor ") || strstr(line, " hypervisor\n"));
    fclose(f);
    return found;
}

#define TASK_EXPORTS(NAME, TASK) \
    void NAME##TaskScanner_Stop(void) { walk_stop(&TASK.scan); } \
    void NAME##TaskScanner_GetStatus(uint8_t *progress, uint16_t *buffer, int32_t bufferSize, \
        int32_t *totalScanned, int32_t *totalDetected, int32_t *taskState) \
    { scan_status(&TASK, progress, buffer, bufferSize, totalScanned, totalDetected, taskState); } \
    void NAME##TaskScanner_GetProblemCount(int32_t *count) { *count = __builtin_popcountll(TASK.detected); } \
    void NAME##TaskCleaner_Start(void) { clean_start(&TASK); } \
    void NAME##TaskCleaner_Stop(void) { walk_stop(&TASK.clean); } \
    void NAME##TaskCleaner_GetStatus(uint8_t *progress, int32_t *taskState) { clean_status(&TASK, progress, taskState); }

TASK_EXPORTS(RegistryCleaner, tasks[0])
TASK_EXPORTS(DiskCleaner, tasks[1])
TASK_EXPORTS(DiskDefrag, tasks[2])
TASK_EXPORTS(RegDefrag, tasks[3])

void RegistryCleanerTaskScanner_Start(int64_t categories)
{
    scan_start(&tasks[0], (uint64_t)categories);
}

void DiskCleanerTaskScanner_Start(int64_t categories)
{
    scan_start(&tasks[1], (uint64_t)categories);
}

void DiskDefragTaskScanner_Start(void)
{
    scan_start(&tasks[2], tasks[2].defragMask);
}

void RegDefragTaskScanner_Start(void)
{
    scan_start(&tasks[3], tasks[3].defragMask);
}

void RescueCenter_BeginSession(const uint16_t *name, const uint16_t *applicationName)
{
    time_t now = time(NULL);
    (void)applicationName;
    localtime_r(&now, &sessionTime);
    copy_wide(sessionName, 128, name);
    for (int i = 0; i < 4; i++)
        tasks[i].fixes = 0;
    sessionOpen = 1;
}

/* A committed session is kept as one backup; its size counts 512 bytes for each change. */
void RescueCenter_EndSession(uint8_t commitChanges)
{
    Item *item = &items[itemCount];
    if (!sessionOpen)
        return;
    sessionOpen = 0;
    if (!commitChanges || itemCount == 64)
        return;
    item->time = sessionTime;
    item->changes = 0;
    for (int i = 0; i < 4; i++)
    {
        item->fixes[i] = tasks[i].fixes;
        item->changes += __builtin_popcountll(tasks[i].fixes);
    }
    copy_wide(item->description, 128, sessionName);
    itemCount++;
}

/* The backups are kept in memory, so the list is always current. */
void RescueCenter_Items_Populate(void)
{
}

int32_t RescueCenter_Items_GetCount(void)
{
    return itemCount;
}

void RescueCenter_Items_GetItem(int32_t index, int32_t *second, int32_t *minute, int32_t *hour, int32_t *day,
                                int32_t *month, int32_t *year, int64_t *fileSize, int32_t *numberOfChanges,
                                uint16_t *descriptionBuffer, int32_t descriptionBufferSize)
{
    Item *item;
    if (index < 0 || index >= itemCount)
        return;
    item = &items[index];
    *second = item->time.tm_sec;
    *minute = item->time.tm_min;
    *hour = item->time.tm_hour;
    *day = item->time.tm_mday;
    *month = item->time.tm_mon + 1;
    *year = item->time.tm_year + 1900;
    *fileSize = (int64_t)item->changes * 512;
    *numberOfChanges = item->changes;
    if (descriptionBufferSize > 0)
        copy_wide(descriptionBuffer, descriptionBufferSize, item->description);
}

int32_t RescueCenter_Items_Restore(int32_t index)
{
    if (index < 0 || index >= itemCount)
        return 0;
    for (int i = 0; i < 4; i++)
        tasks[i].problems |= items[index].fixes[i];
    return 1;
}

int32_t RescueCenter_Items_Delete(int32_t index)
{
    if (index < 0 || index >= itemCount)
        return 0;
    memmove(&items[index], &items[index + 1], (size_t)(itemCount - index - 1) * sizeof(Item));
    itemCount--;
    return 1;
}
