/*
 * Builds the registry defrag task component from the RegDefrag DelphiInterface calls for scanning
 * and cleaning. The scan takes no categories, and the component is named Registry Defrag.
 */
namespace Teldato
{
    public sealed class RegDefrag : TaskComponent
    {
        public RegDefrag()
            : base("Registry Defrag",
                   new TaskScanner(DelphiInterface.RegDefragTaskScanner_Start, DelphiInterface.RegDefragTaskScanner_Stop, DelphiInterface.RegDefragTaskScanner_GetStatus, DelphiInterface.RegDefragTaskScanner_GetProblemCount),
                   new TaskCleaner(DelphiInterface.RegDefragTaskCleaner_Start, DelphiInterface.RegDefragTaskCleaner_Stop, DelphiInterface.RegDefragTaskCleaner_GetStatus))
        {
        }
    }
}
