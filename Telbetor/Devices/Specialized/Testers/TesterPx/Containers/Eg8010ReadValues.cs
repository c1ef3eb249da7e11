namespace Telbetor.Devices.Specialized.Testers.TesterPx.Containers;

/// <summary>
/// Represents container for values from pins.
/// </summary>
public class Eg8010ReadValues(
	byte voltageBit,
	double voltageScale,
	byte currentBit,
	double currentScale,
	byte temperatureBit,
	double temperatureScale,
	byte frequencyBit,
	double frequencyScale)
{
	/// <summary>
	/// Voltage.
	/// </summary>
	public byte VoltageBit { get; private set; } = voltageBit;

	/// <summary>
	/// Voltage scale.
	/// </summary>
	public double VoltageScale { get; private set; } = voltageScale;

	/// <summary>
	/// Current.
	/// </summary>
	public byte CurrentBit { get; private set; } = currentBit;

	/// <summary>
	/// Current scale.
	/// </summary>
	public double CurrentScale { get; private set; } = currentScale;

	/// <summary>
	/// Temp bit.
	/// </summary>
	public byte TemperatureBit { get; private set; } = temperatureBit;

	/// <summary>
	/// Temp scale.
	/// </summary>
	public double TemperatureScale { get; private set; } = temperatureScale;

	/// <summary>
	/// Frequency bit.
	/// </summary>
	public byte FrequencyBit { get; private set; } = frequencyBit;

	/// <summary>
	/// Frequency scale.
	/// </summary>
	public double FrequencyScale { get; private set; } = frequencyScale;
}
