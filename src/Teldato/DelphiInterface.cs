/*
 * Declares the platform-invoke entry points of the native sdklayer.dll, all with the stdcall
 * convention and UTF-16 strings. Registry cleaning, disk cleaning, disk defragmentation and
 * registry defragmentation each expose a scanner and a cleaner. Each is started and stopped by
 * name and then polled through a GetStatus call, which fills caller-owned ref variables and, for
 * scanners, a text buffer. A separate group wraps a rescue-center session and an indexed item
 * list. No state is kept on the managed side; each method is a direct extern call into the
 * library.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Teldato
{
    /// <summary>
    /// The library is located only when one of these methods is first called. If the library or a
    /// named entry point cannot be found, that call throws DllNotFoundException or
    /// EntryPointNotFoundException; nothing fails when the class loads.
    /// </summary>
    internal sealed class DelphiInterface
    {
        /// <summary>
        /// InitializeSDKLayer and FinalizeSDKLayer take no arguments and return nothing, so neither
        /// reports a failure to the managed caller.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "InitializeSDKLayer", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void InitializeSDKLayer();

        [DllImport(@"sdklayer.dll", EntryPoint = "FinalizeSDKLayer", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void FinalizeSDKLayer();

		/// <summary>
		/// The return uses default bool marshaling, a 4-byte Win32 BOOL, so any nonzero value from
		/// the library reads as true.
		/// </summary>
		[DllImport(@"sdklayer.dll", EntryPoint = "RunningInsideVirtualMachine", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		internal static extern bool RunningInsideVirtualMachine();



        /// <summary>
        /// RegistryCategories has long as its underlying type, so the mask crosses as a 64-bit
        /// integer; a combination such as rctClasses | rctFonts arrives as 5.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskScanner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskScanner_Start(RegistryCategories rc);

        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskScanner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskScanner_Stop();

        /// <summary>
        /// Each argument after the buffer is an output the library writes into the caller's
        /// variables. The StringBuilder is passed as a writable UTF-16 buffer and its text is
        /// copied back when the call returns, so its capacity should be no smaller than bufferSize.
        /// taskState is an int, the same width as the underlying type of TaskStates.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskScanner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskScanner_GetStatus(ref byte progress, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferSize, ref int totalScanned, ref int totalDetected, ref int taskState);

        /// <summary>
        /// count is passed by reference, so C# requires the variable to be assigned before the call
        /// even though the library supplies the value.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskScanner_GetProblemCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskScanner_GetProblemCount(ref int count);



        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskCleaner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskCleaner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskCleaner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskCleaner_Stop();

        /// <summary>
        /// Cleaners report only progress and task state. Progress is a single byte, so it can carry
        /// at most 255.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RegistryCleanerTaskCleaner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegistryCleanerTaskCleaner_GetStatus(ref byte progress, ref int taskState);



        /// <summary>
        /// DiskCategories is also long-backed, so dctAll crosses as 0xFFFFFFFF in a 64-bit value
        /// with the upper 32 bits clear.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskScanner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskScanner_Start(DiskCategories dc);

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskScanner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskScanner_Stop();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskScanner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskScanner_GetStatus(ref byte progress, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferSize, ref int totalScanned, ref int totalDetected, ref int taskState);

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskScanner_GetProblemCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskScanner_GetProblemCount(ref int count);



        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskCleaner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskCleaner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskCleaner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskCleaner_Stop();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskCleanerTaskCleaner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskCleanerTaskCleaner_GetStatus(ref byte progress, ref int taskState);



        /// <summary>
        /// Unlike the registry and disk scanners, the defragmentation scanners take no category
        /// mask.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskScanner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskScanner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskScanner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskScanner_Stop();

        /// <summary>
        /// Matches the other three scanner status signatures argument for argument, including the
        /// buffer-and-size pair.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskScanner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskScanner_GetStatus(ref byte progress, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferSize, ref int totalScanned, ref int totalDetected, ref int taskState);

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskScanner_GetProblemCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskScanner_GetProblemCount(ref int count);



        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskCleaner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskCleaner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskCleaner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskCleaner_Stop();

        [DllImport(@"sdklayer.dll", EntryPoint = "DiskDefragTaskCleaner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void DiskDefragTaskCleaner_GetStatus(ref byte progress, ref int taskState);



        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskScanner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskScanner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskScanner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskScanner_Stop();

        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskScanner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskScanner_GetStatus(ref byte progress, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferSize, ref int totalScanned, ref int totalDetected, ref int taskState);

        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskScanner_GetProblemCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskScanner_GetProblemCount(ref int count);


        
        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskCleaner_Start", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskCleaner_Start();

        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskCleaner_Stop", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskCleaner_Stop();

        [DllImport(@"sdklayer.dll", EntryPoint = "RegDefragTaskCleaner_GetStatus", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RegDefragTaskCleaner_GetStatus(ref byte progress, ref int taskState);



        /// <summary>
        /// Both names are marshaled as read-only UTF-16 strings; [In] keeps the marshaller from
        /// copying anything back.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_BeginSession", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RescueCenter_BeginSession(
            [MarshalAs(UnmanagedType.LPWStr)] [In] string sessionName,
            [MarshalAs(UnmanagedType.LPWStr)] [In] string applicationName);

        /// <summary>
        /// commitChanges is declared as a single byte rather than a bool, so callers pass a byte
        /// value directly and no bool conversion takes place.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_EndSession", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RescueCenter_EndSession(byte commitChanges);

        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_Items_Populate", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RescueCenter_Items_Populate();

        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_Items_GetCount", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern int RescueCenter_Items_GetCount();

        /// <summary>
        /// Each date part comes back through its own ref int. fileSize is a 64-bit long, and the
        /// description uses the same caller-sized buffer pattern as the scanner status calls.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_Items_GetItem", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern void RescueCenter_Items_GetItem(int index, ref int second, ref int minute, ref int hour, ref int day, ref int month, ref int year, ref long fileSize, ref int numberOfChanges, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder descriptionBuffer, int descriptionBufferSize);

        /// <summary>
        /// Success is returned as a 4-byte BOOL, and Delete below follows the same convention.
        /// </summary>
        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_Items_Restore", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool RescueCenter_Items_Restore(int index);

        [DllImport(@"sdklayer.dll", EntryPoint = "RescueCenter_Items_Delete", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        internal static extern bool RescueCenter_Items_Delete(int index);
    }
}
