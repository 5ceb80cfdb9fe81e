/*
 * Defines the bit masks that select what the registry and disk scanners examine, four task states,
 * and an abstract polled scanner whose members mirror the native status fields.
 */
namespace Teldato
{
    /// <summary>
    /// Each flag is 1 shifted by its bit index as an int and then widened to long. A shift of 31
    /// would give a negative int that sign-extends into every upper bit. Without [Flags], ToString
    /// on a combined value prints the number.
    /// </summary>
    public enum DiskCategories : long
    {
        dctUndefined = 0,
        dctRecycleBin = 1 << 0,
        dctWinTemp = 1 << 1,
        dctUserTemp = 1 << 2,
        dctNetscapeCache = 1 << 3,
        dctMozillaCache = 1 << 4,
        dctFirefoxCache = 1 << 5,
        dctMSNFiles = 1 << 6,
        dctOfficeWebPages = 1 << 7,
        dctAppDebugLog = 1 << 8,
        dctYahooReceivedFiles = 1 << 9,
        dctIECache = 1 << 10,
        dctProgrEmpty = 1 << 11,
        dctProfileEmpty = 1 << 12,
        dctDownloadTemp = 1 << 13,
        dctCDBurStorage = 1 << 14,
        dctTempWinUpdate = 1 << 15,
        dctPrefetch = 1 << 16,
        dctRecent = 1 << 17,
        dctMSOCache = 1 << 18,
        dctNProtect = 1 << 19,
        dctRestorePoints = 1 << 20,
        dctWURollback = 1 << 21,
        dctSymantecLive = 1 << 22,
        dctPerfLogs = 1 << 23,
        dctPopularMediaPlayers = 1 << 24,
        dctSafariCache = 1 << 25,
        dctOperaCache = 1 << 26,
        dctChromeCache = 1 << 27,
        dctSunJavaCache = 1 << 28,
        /// <summary>
        /// uint.MaxValue sets bits 0 to 31, which includes three bits above dctSunJavaCache that no
        /// member names.
        /// </summary>
        dctAll = uint.MaxValue
    }

    /// <summary>
    /// The values run 0 to 3 in declaration order, so inserting a member renumbers every member
    /// after it.
    /// </summary>
    public enum TaskStates
    {
        tsReady,
        tsPreparing,
        tsWorking,
        tsDone
    }

    public enum RegistryCategories : long
    {
        rctUndefined = 0,
        rctClasses = 1 << 0,
        rctFileAssocs = 1 << 1,
        rctFonts = 1 << 2,
        rctFileExts = 1 << 3,
        rctUninstall = 1 << 4,
        rctStartup = 1 << 5,
        rctSharedFiles = 1 << 6,
        rctHelpFiles = 1 << 7,
        rctAppPaths = 1 << 8,
        rctHistoryLists = 1 << 9,
        rctAppEvents = 1 << 10,
        rctVirtDevices = 1 << 11,
        rctShortcuts = 1 << 12,
        rctSoftware = 1 << 13,
        rctFireWall = 1 << 14,
        rctInternet = 1 << 15,
        /// <summary>
        /// 0x8FFFF is 0xFFFF, which covers rctClasses through rctInternet, plus the single bit
        /// 0x80000, which no member names.
        /// </summary>
        rctAll = 0x8FFFF
    }

    public abstract class Scanner
    {
        public abstract void Start();
        public abstract void Stop();
        public abstract int Progress { get; }
        public abstract string CurrentItem { get; }
        public abstract int TotalScanned { get; }
        public abstract int TotalDetected { get; }
        public abstract TaskStates TaskState { get; }
    }
}
