namespace Telbetor.UI;

/// <summary>
/// Declares methods that allow a class instance to appropriately display text and
/// resource strings according to the currently set culture, or update all resources
/// </summary>
public interface ICultureDependent
{
	/// <summary>
	/// Called whenever there is a need to update all culture-specific resources
	/// </summary>
	void UpdateCultureSpecificResources();
}
