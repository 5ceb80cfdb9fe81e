/*
 * Builds the disk defrag task component by handing its scanner and cleaner the matching
 * DelphiInterface calls. It takes no categories, so its scan starts without arguments.
 */
namespace Teldato
{
    public sealed class DiskDefrag : TaskComponent
    {
        public DiskDefrag()
            : base("Disk Defrag",
                   new TaskScanner(DelphiInterface.DiskDefragTaskScanner_Start, DelphiInterface.DiskDefragTaskScanner_Stop, DelphiInterface.DiskDefragTaskScanner_GetStatus, DelphiInterface.DiskDefragTaskScanner_GetProblemCount),
                   new TaskCleaner(DelphiInterface.DiskDefragTaskCleaner_Start, DelphiInterface.DiskDefragTaskCleaner_Stop, DelphiInterface.DiskDefragTaskCleaner_GetStatus))
        {
        }
    }
}
