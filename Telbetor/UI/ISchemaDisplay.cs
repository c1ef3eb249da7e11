using System.Drawing;

namespace Telbetor.UI;

/// <summary>
/// Interface that displays an image
/// </summary>
public interface ISchemaDisplay
{
	/// <summary>
	/// Display an image
	/// </summary>
	/// <param name="image">Image</param>
	void DisplaySchema(Image image);
}
