using System;
using System.Runtime.InteropServices;

/// <summary>
/// Internal Regdefrag class
/// </summary>
internal sealed class Regdefrag
{
    /// <summary>
    /// Initializes the component.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdInitialize", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdInitialize();

    /// <summary>
    /// Reboots the system.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdRebootSystem", CallingConvention = CallingConvention.StdCall)]
    internal static extern bool rdRebootSystem();

    /// <summary>
    /// Sets the restore point.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdSetRestorePoint", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdSetRestorePoint();

    /// <summary>
    /// Gets the last error code.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetLastError", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdGetLastError();

    /// <summary>
    /// Starts the analysis process.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdStartAnalysis", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdStartAnalysis();

    /// <summary>
    /// Starts the report generation.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdStartReport", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdStartReport();

    /// <summary>
    /// Gets the count of available hives.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetHivesCount", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdGetHivesCount();

    /// <summary>
    /// Gets the name of the hive.
    /// </summary>
    /// <param name="Index">The index of the hive.</param>
    /// <param name="HiveName">Name of the hive.</param>
    [DllImport("Regdefrag.dll", CharSet = CharSet.Unicode, EntryPoint = "rdGetHiveName", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdGetHiveName(int Index, char[] HiveName);

    /// <summary>
    /// Gets the name of the hive file.
    /// </summary>
    /// <param name="Index">The index of the hive.</param>
    /// <param name="FileName">Name of the file.</param>
    [DllImport("Regdefrag.dll", CharSet = CharSet.Unicode, EntryPoint = "rdGetHiveFileName", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdGetHiveFileName(int Index, char[] FileName);
    
    /// <summary>
    /// Gets the size of the hive before defragmentation.
    /// </summary>
    /// <param name="Index">The index of the hive.</param>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetHiveSizeBefore", CallingConvention = CallingConvention.StdCall)]
    internal static extern long rdGetHiveSizeBefore(int Index);

    /// <summary>
    /// Gets the size of the hive after defragmentation.
    /// </summary>
    /// <param name="Index">The index of the hive.</param>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetHiveSizeAfter", CallingConvention = CallingConvention.StdCall)]
    internal static extern long rdGetHiveSizeAfter(int Index);

    /// <summary>
    /// Gets the total size of all cached hives size before defragmentation.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetTotalHivesSizeBefore", CallingConvention = CallingConvention.StdCall)]
    internal static extern long rdGetTotalHivesSizeBefore();

    /// <summary>
    /// Gets the total size of all cached hives size after defragmentation.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetTotalHivesSizeAfter", CallingConvention = CallingConvention.StdCall)]
    internal static extern long rdGetTotalHivesSizeAfter();

    /// <summary>
    /// Gets the defragmentation percent.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetDefragmentationPercent", CallingConvention = CallingConvention.StdCall)]
    internal static extern float rdGetDefragmentationPercent();

    /// <summary>
    /// Gets the speed increase of the PC.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetSpeedIncrease", CallingConvention = CallingConvention.StdCall)]
    internal static extern float rdGetSpeedIncrease();

    /// <summary>
    /// Analyzes the hive.
    /// </summary>
    /// <param name="Index">The index of the hive.</param>
    [DllImport("Regdefrag.dll", EntryPoint = "rdAnalyzeHive", CallingConvention = CallingConvention.StdCall)]
    internal static extern long rdAnalyzeHive(int Index);

    /// <summary>
    /// Schedules the defrag on reboot.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdScheduleDefragOnReboot", CallingConvention = CallingConvention.StdCall)]
    internal static extern int rdScheduleDefragOnReboot();

    /// <summary>
    /// Cancels the defrag on reboot.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdCancelDefragOnReboot", CallingConvention = CallingConvention.StdCall)]
    internal static extern void rdCancelDefragOnReboot();
    /// <summary>
    /// Gets the report start time.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetReportStartTime", CallingConvention = CallingConvention.StdCall)]
    internal static extern void rdGetReportStartTime(ref int h, ref int m, ref int s);
    /// <summary>
    /// Gets the report stop time.
    /// </summary>
    [DllImport("Regdefrag.dll", EntryPoint = "rdGetReportStopTime", CallingConvention = CallingConvention.StdCall)]
    internal static extern void rdGetReportStopTime(ref int h, ref int m, ref int s);
}
