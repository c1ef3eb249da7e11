namespace Telbetor.IO;

using System;

/// <summary>
/// Describes different types of file access
/// </summary>
[Flags]
public enum FileAccessType : uint
{
	#region Win32

	/// <summary>
	/// Read and execute access
	/// </summary>
	GenericRead = 0x80000000,

	/// <summary>
	/// Write access
	/// </summary>
	GenericWrite = 0x40000000,

	/// <summary>
	/// Execute access
	/// </summary>
	GenericExecute = 0x20000000

	#endregion
}
