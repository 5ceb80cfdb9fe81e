/*
 * Each method makes one Regdefrag call. Calls that return a status go through Check, which turns a
 * zero result into an exception. Counts, sizes, percentages, the cancel, the reboot and the report
 * times come back from the native side unchecked. The tests call Analyze before reading hive
 * values, and StartReport before reading the report times.
 */
using System;

/// <summary>
/// Public face of Regdefrag.dll: analyzes the registry hives and defragments them on reboot. A call
/// that fails throws an InvalidOperationException whose message is the name of the RDE_ code.
/// </summary>
public sealed class RegistryDefragmenter
{
    public RegistryDefragmenter()
    {
        // Fails when the hive data can't be set up. The tests expect RDE_DATA_PATH when the hive
        // folder is missing and RDE_CREATE_HIVES_LIST when it is empty.
        Check(Regdefrag.rdInitialize());
    }

    public void Analyze()
    {
        Check(Regdefrag.rdStartAnalysis());
    }

    public int HiveCount
    {
        get
        {
            return Regdefrag.rdGetHivesCount();
        }
    }

    public string GetHiveName(int index)
    {
        // The native call fills this 260-char buffer, and Text cuts it at the first NUL.
        char[] name = new char[260];
        Check(Regdefrag.rdGetHiveName(index, name));
        return Text(name);
    }

    public string GetHiveFileName(int index)
    {
        char[] fileName = new char[260];
        Check(Regdefrag.rdGetHiveFileName(index, fileName));
        return Text(fileName);
    }

    public long GetHiveSizeBefore(int index)
    {
        return Regdefrag.rdGetHiveSizeBefore(index);
    }

    public long GetHiveSizeAfter(int index)
    {
        return Regdefrag.rdGetHiveSizeAfter(index);
    }

    /// <summary>
    /// Analyzes one hive and gives its size after defragmentation.
    /// </summary>
    public long AnalyzeHive(int index)
    {
        return Regdefrag.rdAnalyzeHive(index);
    }

    public long TotalHivesSizeBefore
    {
        get
        {
            return Regdefrag.rdGetTotalHivesSizeBefore();
        }
    }

    public long TotalHivesSizeAfter
    {
        get
        {
            return Regdefrag.rdGetTotalHivesSizeAfter();
        }
    }

    public float DefragmentationPercent
    {
        get
        {
            return Regdefrag.rdGetDefragmentationPercent();
        }
    }

    public float SpeedIncrease
    {
        get
        {
            return Regdefrag.rdGetSpeedIncrease();
        }
    }

    public void SetRestorePoint()
    {
        Check(Regdefrag.rdSetRestorePoint());
    }

    public void ScheduleDefragOnReboot()
    {
        Check(Regdefrag.rdScheduleDefragOnReboot());
    }

    /// <summary>
    /// The result is not passed to Check, so this method never throws an RDE_ exception.
    /// </summary>
    public void CancelDefragOnReboot()
    {
        Regdefrag.rdCancelDefragOnReboot();
    }

    public bool RebootSystem()
    {
        return Regdefrag.rdRebootSystem();
    }

    /// <summary>
    /// Reads the report of the defrag that ran at the last reboot.
    /// </summary>
    public void StartReport()
    {
        Check(Regdefrag.rdStartReport());
    }

    public TimeSpan ReportStartTime
    {
        get
        {
            int h = 0, m = 0, s = 0;
            // Hour, minute and second come back by reference and start at zero, so any value the
            // call doesn't write reads as 0.
            Regdefrag.rdGetReportStartTime(ref h, ref m, ref s);
            return new TimeSpan(h, m, s);
        }
    }

    public TimeSpan ReportStopTime
    {
        get
        {
            int h = 0, m = 0, s = 0;
            Regdefrag.rdGetReportStopTime(ref h, ref m, ref s);
            return new TimeSpan(h, m, s);
        }
    }

    private static void Check(int result)
    {
        // A zero from a native call means failure. The name of the last error code becomes the
        // message, e.g. RDE_INVALID_PARAMETERS for an index past the last hive.
        if (result == 0)
        {
            throw new InvalidOperationException(RdError.GetName(Regdefrag.rdGetLastError()));
        }
    }

    private static string Text(char[] buffer)
    {
        // With no NUL the whole buffer is used. For example, "SYSTEM" followed by a NUL gives a
        // 6-char string.
        int end = Array.IndexOf(buffer, '\0');
        return new string(buffer, 0, end < 0 ? buffer.Length : end);
    }
}
