/*
 * Checks RegistryDefragmenter against hive files laid out in the folder named by REGDEFRAG_HIVES.
 * It covers sizes from analysis, a scheduled defrag that leaves a report after reboot, a cancelled
 * one that leaves none, and the RDE_ names of failures. Each test rebuilds the folder first
 * because the results depend on its contents.
 */
using System;
using System.IO;
using Xunit;

namespace Teldato.Tests
{
    public class RegistryDefragmenterTests
    {
        private static readonly string Hives = Path.GetFullPath(Environment.GetEnvironmentVariable("REGDEFRAG_HIVES"));

        /// <summary>
        /// Lays the hives folder anew with the given files, each a list of 4 KiB blocks: 'A' for
        /// data, '0' for zeros.
        /// </summary>
        private static void LayHives(params string[] files)
        {
            if (Directory.Exists(Hives))
            {
                Directory.Delete(Hives, true);
            }
            Directory.CreateDirectory(Hives);
            // Arguments come in name and blocks pairs, so i steps by two and a trailing name
            // without blocks is skipped. For example, ("SYSTEM", "A0") writes 8192 bytes, the last
            // 4096 of them zero.
            for (int i = 0; i + 1 < files.Length; i += 2)
            {
                byte[] content = new byte[files[i + 1].Length * 4096];
                for (int at = 0; at < content.Length; at++)
                {
                    content[at] = files[i + 1][at / 4096] == '0' ? (byte)0 : (byte)'A';
                }
                File.WriteAllBytes(Path.Combine(Hives, files[i]), content);
            }
        }

        [Fact]
        public void AnalysisSizesEachHive()
        {
            LayHives("SYSTEM", "A0A0", "SOFTWARE", "AA");
            RegistryDefragmenter defragmenter = new RegistryDefragmenter();
            defragmenter.Analyze();
            Assert.Equal(2, defragmenter.HiveCount);
            // The hives come back with SOFTWARE at index 0 and SYSTEM at index 1, not in the order
            // they were laid.
            Assert.Equal("SOFTWARE", defragmenter.GetHiveName(0));
            Assert.Equal(Path.Combine(Hives, "SYSTEM"), Path.GetFullPath(defragmenter.GetHiveFileName(1)));
            Assert.Equal(8192, defragmenter.GetHiveSizeBefore(0));
            Assert.Equal(8192, defragmenter.GetHiveSizeAfter(0));
            Assert.Equal(16384, defragmenter.GetHiveSizeBefore(1));
            // SYSTEM as "A0A0" is 16384 bytes with two zero blocks. After defrag only its two data
            // blocks, 8192 bytes, are expected to remain.
            Assert.Equal(8192, defragmenter.GetHiveSizeAfter(1));
            Assert.Equal(8192, defragmenter.AnalyzeHive(1));
            Assert.Equal(24576, defragmenter.TotalHivesSizeBefore);
            Assert.Equal(16384, defragmenter.TotalHivesSizeAfter);
            // (24576 - 16384) / 24576 is one third, which gives 100/3, about 33.333 percent,
            // compared to 3 decimal places.
            Assert.Equal(100f / 3, defragmenter.DefragmentationPercent, 3);
            Assert.True(defragmenter.SpeedIncrease > 0);
        }

        [Fact]
        public void ScheduledDefragRunsAtRebootAndCancelledOneDoesNot()
        {
            LayHives("SYSTEM", "A0");
            RegistryDefragmenter defragmenter = new RegistryDefragmenter();
            TimeSpan before = DateTime.Now.TimeOfDay;
            defragmenter.SetRestorePoint();
            defragmenter.ScheduleDefragOnReboot();
            Assert.True(defragmenter.RebootSystem());
            defragmenter.StartReport();
            Assert.True((defragmenter.ReportStartTime - before).Duration() < TimeSpan.FromMinutes(1));
            Assert.True(defragmenter.ReportStartTime <= defragmenter.ReportStopTime);

            defragmenter.ScheduleDefragOnReboot();
            defragmenter.CancelDefragOnReboot();
            defragmenter.RebootSystem();
            // After the cancel the reboot runs no defrag, so there is no report and StartReport
            // throws.
            Assert.Equal("RDE_CHECK_REPORT_FILE", Assert.Throws<InvalidOperationException>(defragmenter.StartReport).Message);
        }

        [Fact]
        public void FailuresTellTheirCodeByName()
        {
            LayHives("SYSTEM", "A");
            Assert.Equal("RDE_INVALID_PARAMETERS", Assert.Throws<InvalidOperationException>(delegate { new RegistryDefragmenter().GetHiveName(1); }).Message);
            LayHives();
            Assert.Equal("RDE_CREATE_HIVES_LIST", Assert.Throws<InvalidOperationException>(delegate { new RegistryDefragmenter(); }).Message);
            Directory.Delete(Hives);
            Assert.Equal("RDE_DATA_PATH", Assert.Throws<InvalidOperationException>(delegate { new RegistryDefragmenter(); }).Message);
        }
    }
}
