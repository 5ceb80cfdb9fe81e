/*
 * Maps numeric error codes to the names of the private constants below using reflection, so a code
 * such as 26 is reported as RDE_BACKUP_BOOTEXECUTE, and a code with no constant comes back as its
 * decimal text.
 */
using System.Reflection;

sealed class RdError
{
	const int RDE_INVALID_WINDOWS_VERSION = 10;
	const int RDE_ALREADY_RUNNING = 11;
	const int RDE_USER_ADMIN = 12;
	const int RDE_FIXED_DISK = 13;
	const int RDE_GET_PRIVILEGES = 14;
	const int RDE_DISK_WRITABLE = 15;
	const int RDE_WOW64_REDIRECT = 16;
	const int RDE_INVALID_PARAMETERS = 17;
	const int RDE_NATIVE_PATH = 18;
	const int RDE_DATA_PATH = 19;
	const int RDE_NATIVE_FILE = 20;
	const int RDE_CREATE_HIVES_LIST = 21;
	const int RDE_CHECK_REPORT_FILE = 22;
	const int RDE_READ_REPORT_FILE = 23;
	const int RDE_REPLACEMENT_SPACE = 24;
	const int RDE_CREATE_KEYS = 25;
	const int RDE_BACKUP_BOOTEXECUTE = 26;
	const int RDE_PREPARE_DATA_PATH = 27;
	const int RDE_PREPARE_HIVES_LIST = 28;
	const int RDE_CREATE_DIRECTORY = 29;
	const int RDE_COPY_FILE = 30;
	const int RDE_PREPARE_BOOTEXECUTE = 31;
	const int RDE_SHEDULE_AFTER_REBOOT_REPORT = 32;
	const int RDE_SET_RUNONCE = 33;
	const int RDE_RESTORE_BOOTEXECUTE = 34;
	const int RDE_DELETE_FILE = 35;
	const int RDE_DELETE_DIRECTORY = 36;
	const int RDE_DELETE_KEYS = 37;
	const int RDE_LOAD_LIBRARY = 38;
	const int RDE_PROC_ADDRESS = 39;
	const int RDE_SET_RESTOREPOINT = 40;
	const int RDE_SET_PRIORITY = 41;
	const int RDE_UNHANDLED_EXCEPTION = 42;
	const int RDE_GET_HANDLE = 43;
	const int RDE_DISK_FULL = 44;
	const int RDE_SERVICE_DISABLED = 45;

	/// <summary>
	/// The name of the constant that holds the code, or the number when none does.
	/// </summary>
	internal static string GetName(int code)
	{
		// Const fields are private static fields, so this binding finds every code constant. Each
		// one must stay an int, because its boxed value is unboxed straight to int below. Values
		// must also stay distinct, since the first match returns.
		foreach (FieldInfo field in typeof(RdError).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
		{
			if ((int)field.GetValue(null) == code)
			{
				return field.Name;
			}
		}
		return code.ToString();
	}
}
