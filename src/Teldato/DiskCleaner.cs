/*
 * Builds the disk cleaner task component. Its scanner's start passes the chosen category mask to
 * the native scan, while stop, status, problem count and the cleaner calls take no categories.
 */
namespace Teldato
{
    public sealed class DiskCleaner : TaskComponent
    {
        public DiskCleaner(DiskCategories categories)
            : base("Disk Cleaner",
                   new TaskScanner(delegate { DelphiInterface.DiskCleanerTaskScanner_Start(categories); }, DelphiInterface.DiskCleanerTaskScanner_Stop, DelphiInterface.DiskCleanerTaskScanner_GetStatus, DelphiInterface.DiskCleanerTaskScanner_GetProblemCount),
                   new TaskCleaner(DelphiInterface.DiskCleanerTaskCleaner_Start, DelphiInterface.DiskCleanerTaskCleaner_Stop, DelphiInterface.DiskCleanerTaskCleaner_GetStatus))
        {
        }
    }
}
