namespace Telbetor.IO;

/// <summary>
/// Specifies how to open or create a file
/// </summary>
public enum CreationDisposion
{
	/// <summary>
	/// Unspecified. No value is set for <see cref="CreationDisposion"/>
	/// </summary>
	None,

	/// <summary>
	/// Creates a new file. If the specified file already exists, the function fails
	/// </summary>
	CreateNew,

	/// <summary>
	/// Creates a new file. If the specified file already exists and is writable, the function overwrites the file
	/// </summary>
	CreateAlways,

	/// <summary>
	/// Opens a file. The function fails if the file doesn't exist
	/// </summary>
	OpenExisting,

	/// <summary>
	/// Opens a file, if it exists. If the specified file doesn't exist, the functions creates a new one
	/// </summary>
	OpenAlways,

	/// <summary>
	/// Opens a file and truncates it so that its size is 0 bytes. The calling process must open the file with
	/// the <see cref="FileAccessType.GenericWrite"/>. The function fails if the file doesn't exist
	/// </summary>
	TruncateExisting
}
