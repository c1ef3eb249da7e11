using System.Drawing;

namespace Telbetor.UI;

/// <summary>
/// Interface for event logging using platform specific logging into DB
/// </summary>
public interface ILogger
{
	/// <summary>
	/// Log info into DB
	/// </summary>
	/// <param name="info">Information to log</param>
	/// <param name="color">Color</param>
	/// <param name="newLine">Put into new line</param>
	/// <param name="bold">Bold text</param>
	void Log(string info, Color color, bool newLine, bool bold = false);
}
