/*
 * Builds the registry cleaner task component. The start delegate captures the category mask, so
 * every Start of its scanner passes the mask given at construction to the native scan.
 */
namespace Teldato
{
    public sealed class RegistryCleaner : TaskComponent
    {
        public RegistryCleaner(RegistryCategories categories)
            : base("Registry Cleaner",
                   new TaskScanner(delegate { DelphiInterface.RegistryCleanerTaskScanner_Start(categories); }, DelphiInterface.RegistryCleanerTaskScanner_Stop, DelphiInterface.RegistryCleanerTaskScanner_GetStatus, DelphiInterface.RegistryCleanerTaskScanner_GetProblemCount),
                   new TaskCleaner(DelphiInterface.RegistryCleanerTaskCleaner_Start, DelphiInterface.RegistryCleanerTaskCleaner_Stop, DelphiInterface.RegistryCleanerTaskCleaner_GetStatus))
        {
        }
    }
}
