/*
 * Runs the registry cleaner on five categories inside a rescue center session. It starts the scan
 * and polls it until tsDone, then starts the clean and polls it the same way. It then commits the
 * session and prints every backup the rescue center lists.
 */
using System;
using Teldato;

/// <summary>
/// Scans and cleans a few registry categories inside a rescue center session, then lists the
/// backups the rescue center keeps.
/// </summary>
class Program
{
    static void Main()
    {
        Console.WriteLine("Inside a virtual machine: " + Base.RunningInsideVirtualMachine());

        RegistryCleaner cleaner = new RegistryCleaner(RegistryCategories.rctClasses | RegistryCategories.rctFonts | RegistryCategories.rctUninstall | RegistryCategories.rctStartup | RegistryCategories.rctAppPaths);
        RescueCenter rescue = new RescueCenter();
        rescue.BeginSession("Registry cleanup", "Example");

        cleaner.Scanner.Start();
        // Each TaskState read asks the native side for status again, so this loop polls without
        // any pause between reads.
        while (cleaner.Scanner.TaskState != TaskStates.tsDone)
        {
            Console.WriteLine("Scanning " + cleaner.Scanner.Progress + "%: " + cleaner.Scanner.CurrentItem);
        }
        Console.WriteLine(cleaner.Name + " found " + cleaner.ProblemCount + " problems");

        cleaner.Cleaner.Start();
        while (cleaner.Cleaner.TaskState != TaskStates.tsDone)
        {
            Console.WriteLine("Cleaning " + cleaner.Cleaner.Progress + "%");
        }
        // Passing true keeps the cleaning's changes as a backup, so the listing below includes
        // this run.
        rescue.EndSession(true);

        foreach (RescueItem item in rescue.Items)
        {
            Console.WriteLine(item.Time + " " + item.Description + ": " + item.NumberOfChanges + " changes, " + item.FileSize + " bytes");
        }
    }
}
