using System.Collections.ObjectModel;

namespace Telbetor.SF.Specialized.Interfaces;


/// <summary>
/// Allows user to easly interact with range collection: check if range is visible, check if all ranges are selected,
/// check if at least one range is selected and so on
/// </summary>
public interface IRangeCollection
{
    /// <summary>
    ///  Get range collection
    /// </summary>
    /// <returns>list of the ranges that is used to UI generation</returns>
    Collection<StepRangesContainer> GetRangesCollection();

    /// <summary>
    /// Select desired range
    /// </summary>
    /// <param name="index">index of the range to select</param>
    /// <param name="select">if select or not</param>
    void SetSelectOnRangeCollection(int index, bool select);

    /// <summary>
    /// Check if all ranges are selected
    /// </summary>
    /// <returns>result of check</returns>
    bool IsAllSelected();

    /// <summary>
    /// Check if at least one range is selected
    /// </summary>
    /// <returns>result of check</returns>
    bool IsAnySelected();

    /// <summary>
    /// Get the list of selected ranges
    /// </summary>
    /// <param name="selected">if set will get checked ranges and if not - selection will be inverted</param>
    /// <returns>list of selected ranges</returns>
    Collection<string> GetNamesSelectedRanges(bool selected);

    /// <summary>
    /// Check if range is visible or not
    /// </summary>
    /// <returns>value of visibility</returns>
    bool IsRangeVisible();

    /// <summary>
    /// Set range visibility
    /// </summary>
    /// <param name="visible">visibility value</param>
    void SetRangeVisible(bool visible);
}
