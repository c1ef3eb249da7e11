using Telbetor.Enums;

namespace Telbetor.UI;

/// <summary>
/// Interface for displaying information in a modal window. The window must not close after clicking on the hyperlink
/// </summary>
public interface IInfoBox
{
	/// <summary>
	/// Method for displaying modal window with information
	/// </summary>
	/// <param name="info">Informational message to be displayed</param>
	/// <param name="buttons">Buttons to select</param>
	/// <param name="icon">Icon</param>
	/// <param name="confirmation">Is user confirmation required when ESC is pressed</param>
	/// <returns>Selected value that indicates user response</returns>
	DialogResultCross ShowInfo(string info, MessageBoxButtonsCross buttons, SystemIconsCross icon, bool confirmation = true);
}
