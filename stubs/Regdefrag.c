/*
 * Plain stand-in for Regdefrag.dll, which can't be had here. It defragments and reboots nothing.
 * The hives are the files of the folder that REGDEFRAG_HIVES names; a hive's size after defrag is
 * its size less its 4 KiB blocks that are all zero, the free space a defrag removes.
 */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>

#define RDE_NATIVE_FILE 20
#define RDE_CREATE_HIVES_LIST 21
#define RDE_CHECK_REPORT_FILE 22
#define RDE_INVALID_PARAMETERS 17
#define RDE_DATA_PATH 19
#define MAX_HIVES 64

typedef struct
{
    char name[256];
    char path[4096];
    int64_t before, after;
} Hive;

static Hive hives[MAX_HIVES];
static int hiveCount, lastError, scheduled, defragRan;
static struct tm reportStart, reportStop;

static int fail(int code)
{
    lastError = code;
    return 0;
}

static int valid(int32_t index)
{
    return index >= 0 && index < hiveCount ? 1 : fail(RDE_INVALID_PARAMETERS);
}

static int not_hidden(const struct dirent *entry)
{
    return entry->d_name[0] != '.';
}

int32_t rdInitialize(void)
{
    const char *folder = getenv("REGDEFRAG_HIVES");
    struct dirent **entries;
    struct stat info;
    int count;
    hiveCount = 0;
    if (!folder || (count = scandir(folder, &entries, not_hidden, alphasort)) < 0)
        return fail(RDE_DATA_PATH);
    for (int i = 0; i < count; i++)
    {
        Hive *hive = &hives[hiveCount];
        if (hiveCount < MAX_HIVES)
        {
            snprintf(hive->path, sizeof hive->path, "%s/%s", folder, entries[i]->d_name);
            snprintf(hive->name, sizeof hive->name, "%s", entries[i]->d_name);
            hive->before = hive->after = 0;
            if (stat(hive->path, &info) == 0 && S_ISREG(info.st_mode))
                hiveCount++;
        }
        free(entries[i]);
    }
    free(entries);
    return hiveCount > 0 ? 1 : fail(RDE_CREATE_HIVES_LIST);
}

static int analyze(Hive *hive)
{
    unsigned char block[4096];
    size_t n;
    FILE *f = fopen(hive->path, "rb");
    if (!f)
        return fail(RDE_NATIVE_FILE);
    hive->before = hive->after = 0;
    while ((n = fread(block, 1, sizeof block, f)) > 0)
    {
        size_t zero = 0;
        while (zero < n && block[zero] == 0)
            zero++;
        hive->before += (int64_t)n;
        if (zero < n)
            hive->after += (int64_t)n;
    }
    fclose(f);
    return 1;
}

int32_t rdStartAnalysis(void)
{
    if (hiveCount == 0)
        return fail(RDE_CREATE_HIVES_LIST);
    for (int i = 0; i < hiveCount; i++)
        if (!analyze(&hives[i]))
            return 0;
    return 1;
}

int64_t rdAnalyzeHive(int32_t index)
{
    return valid(index) && analyze(&hives[index]) ? hives[index].after : 0;
}

int32_t rdGetHivesCount(void)
{
    return hiveCount;
}

static int put_text(uint16_t *buffer, const char *text)
{
    int i = 0;
    for (; text[i] && i < 259; i++)
        buffer[i] = (uint8_t)text[i];
    buffer[i] = 0;
    return 1;
}

int32_t rdGetHiveName(int32_t index, uint16_t *name)
{
    return valid(index) && put_text(name, hives[index].name);
}

int32_t rdGetHiveFileName(int32_t index, uint16_t *fileName)
{
    return valid(index) && put_text(fileName, hives[index].path);
}

int64_t rdGetHiveSizeBefore(int32_t index)
{
    return valid(index) ? hives[index].before : 0;
}

int64_t rdGetHiveSizeAfter(int32_t index)
{
    return valid(index) ? hives[index].after : 0;
}

int64_t rdGetTotalHivesSizeBefore(void)
{
    int64_t total = 0;
    for (int i = 0; i < hiveCount; i++)
        total += hives[i].before;
    return total;
}

int64_t rdGetTotalHivesSizeAfter(void)
{
    int64_t total = 0;
    for (int i = 0; i < hiveCount; i++)
        total += hives[i].after;
    return total;
}

float rdGetDefragmentationPercent(void)
{
    int64_t before = rdGetTotalHivesSizeBefore();
    return before ? (float)(before - rdGetTotalHivesSizeAfter()) * 100 / before : 0;
}

/* Taken as half the share of the hives that a defrag removes. */
float rdGetSpeedIncrease(void)
{
    return rdGetDefragmentationPercent() / 2;
}

int32_t rdScheduleDefragOnReboot(void)
{
    scheduled = 1;
    return 1;
}

void rdCancelDefragOnReboot(void)
{
    scheduled = 0;
}

int32_t rdSetRestorePoint(void)
{
    return 1;
}

/* Reboots nothing: a scheduled defrag "runs" here, analyzing the hives between its start and stop times. */
int32_t rdRebootSystem(void)
{
    time_t now = time(NULL);
    defragRan = scheduled;
    scheduled = 0;
    if (defragRan)
    {
        localtime_r(&now, &reportStart);
        for (int i = 0; i < hiveCount; i++)
            analyze(&hives[i]);
        now = time(NULL);
        localtime_r(&now, &reportStop);
    }
    return 1;
}

int32_t rdStartReport(void)
{
    return defragRan ? 1 : fail(RDE_CHECK_REPORT_FILE);
}

int32_t rdGetLastError(void)
{
    return lastError;
}

void rdGetReportStartTime(int32_t *h, int32_t *m, int32_t *s)
{
    *h = reportStart.tm_hour;
    *m = reportStart.tm_min;
    *s = reportStart.tm_sec;
}

void rdGetReportStopTime(int32_t *h, int32_t *m, int32_t *s)
{
    *h = reportStop.tm_hour;
    *m = reportStop.tm_min;
    *s = reportStop.tm_sec;
}
