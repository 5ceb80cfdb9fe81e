/*
 * Checks the rescue center around a registry clean. A committed session adds one backup recording
 * three changes, restoring it brings back the three problems, and deleting it removes it. A
 * dropped session adds nothing, and out-of-range indexes fail.
 */
using System;
using Teldato;
using Xunit;

namespace Teldato.Tests
{
    public class RescueCenterTests
    {
        [Fact]
        public void CleaningInSessionIsKeptRestoredAndDeleted()
        {
            RegistryCleaner cleaner = new RegistryCleaner(RegistryCategories.rctUninstall | RegistryCategories.rctSharedFiles | RegistryCategories.rctAppPaths);
            RescueCenter rescue = new RescueCenter();
            // Counting the existing backups first gives the new backup's index, so the test works
            // whatever backups are already kept.
            int index = rescue.Items.Length;
            rescue.BeginSession("Registry cleanup", "Tests");
            Assert.Equal(3, ComponentTests.Scan(cleaner));
            ComponentTests.Clean(cleaner);
            rescue.EndSession(true);

            RescueItem[] items = rescue.Items;
            Assert.Equal(index + 1, items.Length);
            Assert.Equal(3, items[index].NumberOfChanges);
            Assert.Equal("Registry cleanup", items[index].Description);
            Assert.True(items[index].FileSize > 0);
            Assert.True((DateTime.Now - items[index].Time).Duration() < TimeSpan.FromMinutes(1));

            // Zero after the clean, then three again after Restore, shows that restoring undoes
            // the cleaner's changes.
            Assert.Equal(0, ComponentTests.Scan(cleaner));
            Assert.True(rescue.Restore(index));
            Assert.Equal(3, ComponentTests.Scan(cleaner));
            Assert.True(rescue.Delete(index));
            Assert.Equal(index, rescue.Items.Length);
        }

        [Fact]
        public void DroppedSessionAndIndexOutOfRangeKeepNothing()
        {
            DiskCleaner cleaner = new DiskCleaner(DiskCategories.dctMozillaCache);
            RescueCenter rescue = new RescueCenter();
            int count = rescue.Items.Length;
            rescue.BeginSession("Dropped", "Tests");
            ComponentTests.Scan(cleaner);
            ComponentTests.Clean(cleaner);
            rescue.EndSession(false);
            Assert.Equal(count, rescue.Items.Length);
            // count is one past the last item, so it is out of range.
            Assert.False(rescue.Restore(count));
            Assert.False(rescue.Delete(count));
            Assert.False(rescue.Delete(-1));
        }
    }
}
