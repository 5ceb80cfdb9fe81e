/*
 * Runs each task component through scan, clean and rescan, and checks stopping, category masks and
 * the current item against the counts the native side reports. Scan and Clean poll TaskState until
 * tsDone, capped at 100 polls, then check that progress reached 100. RescueCenterTests reuses both
 * helpers.
 */
using Teldato;
using Xunit;

namespace Teldato.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Polls the scanner to tsDone (each poll moves the scan one item) and gives the problem count.
        /// </summary>
        internal static int Scan(SDKComponent component)
        {
            component.Scanner.Start();
            // The loop body only asserts; the TaskState read in the condition does the polling,
            // and the 100-poll cap ends a scan that never reaches tsDone.
            for (int polls = 0; component.Scanner.TaskState != TaskStates.tsDone; polls++)
            {
                Assert.True(polls < 100, "the scan never ended");
            }
            Assert.Equal(100, component.Scanner.Progress);
            // The problem count from the count call must match the detected total that the status
            // call gave.
            Assert.Equal(component.ProblemCount, component.Scanner.TotalDetected);
            return component.ProblemCount;
        }

        internal static void Clean(SDKComponent component)
        {
            component.Cleaner.Start();
            for (int polls = 0; component.Cleaner.TaskState != TaskStates.tsDone; polls++)
            {
                Assert.True(polls < 100, "the clean never ended");
            }
            Assert.Equal(100, component.Cleaner.Progress);
        }

        private static SDKComponent Create(string name)
        {
            switch (name)
            {
                case "RegistryCleaner":
                    return new RegistryCleaner(RegistryCategories.rctFonts | RegistryCategories.rctStartup);
                case "DiskCleaner":
                    return new DiskCleaner(DiskCategories.dctRecycleBin | DiskCategories.dctWinTemp | DiskCategories.dctUserTemp);
                case "DiskDefrag":
                    return new DiskDefrag();
                default:
                    return new RegDefrag();
            }
        }

        /// <summary>
        /// Each case gives the items scanned and the problems found. For example, DiskCleaner with
        /// three categories scans 3 items and finds 2, and after the clean the rescan still scans 3
        /// but finds 0.
        /// </summary>
        [Theory]
        [InlineData("RegistryCleaner", 2, 1)]
        [InlineData("DiskCleaner", 3, 2)]
        [InlineData("DiskDefrag", 6, 3)]
        [InlineData("RegDefrag", 4, 2)]
        public void ScanFindsWhatCleanFixes(string name, int items, int problems)
        {
            SDKComponent component = Create(name);
            Assert.Equal(problems, Scan(component));
            Assert.Equal(items, component.Scanner.TotalScanned);
            Clean(component);
            Assert.Equal(0, Scan(component));
            Assert.Equal(items, component.Scanner.TotalScanned);
        }

        [Fact]
        public void StopEndsRunningScan()
        {
            RegistryCleaner cleaner = new RegistryCleaner(RegistryCategories.rctAll);
            cleaner.Scanner.Start();
            // The first poll after Start still reports tsWorking. Stop then ends the scan with
            // only one item counted.
            Assert.Equal(TaskStates.tsWorking, cleaner.Scanner.TaskState);
            cleaner.Scanner.Stop();
            Assert.Equal(TaskStates.tsDone, cleaner.Scanner.TaskState);
            Assert.Equal(1, cleaner.Scanner.TotalScanned);
        }

        [Fact]
        public void AllMasksReachNativeSideWhole()
        {
            RegistryCleaner registry = new RegistryCleaner(RegistryCategories.rctAll);
            DiskCleaner disk = new DiskCleaner(DiskCategories.dctAll);
            Scan(registry);
            Scan(disk);
            Assert.Equal(17, registry.Scanner.TotalScanned);
            Assert.Equal(32, disk.Scanner.TotalScanned);
        }

        [Fact]
        public void CurrentItemComesBackWhole()
        {
            DiskCleaner cleaner = new DiskCleaner(DiskCategories.dctSunJavaCache);
            cleaner.Scanner.Start();
            // The item is read straight after Start, without waiting for tsDone.
            Assert.Equal("Disk item 29", cleaner.Scanner.CurrentItem);
        }
    }
}
