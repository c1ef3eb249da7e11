using System;

namespace Telbetor.IO;

/// <summary>
/// Contains file share attributes used by <see cref="FilesAndIO.CreateFile"/>
/// </summary>
[Flags]
public enum FileShareMode
{
	/// <summary>
	/// Read
	/// </summary>
	ShareReading = 0x00000001,

	/// <summary>
	/// Write
	/// </summary>
	ShareWriting = 0x00000002,

	/// <summary>
	/// Delete
	/// </summary>
	ShareDeleting = 0x00000004
}
