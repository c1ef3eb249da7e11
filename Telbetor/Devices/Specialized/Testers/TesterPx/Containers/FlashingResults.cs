namespace Telbetor.Devices.Specialized.Testers.TesterPx.Containers;

/// <summary>
/// LED flashing records read from the tester: one time and one state per record.
/// </summary>
public class FlashingResults
{
	/// <summary>
	/// Number of records.
	/// </summary>
	public int Count { get; set; }

	/// <summary>
	/// Time of each record.
	/// </summary>
	public List<float> LedsTime { get; set; } = new List<float>();

	/// <summary>
	/// LED state of each record.
	/// </summary>
	public List<bool> LedsState { get; set; } = new List<bool>();
}
