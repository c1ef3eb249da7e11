namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	/// <summary>
	/// Values are counted implicitly, so reordering names changes the stored index.
	/// </summary>
	public enum Coefficients
	{
		Eg8010MeasVoltage,
		Eg8010MeasCurrent,
		Eg8010MeasTemperature,
		Eg8010MeasFrequency,
		Eg8010GeneratorVoltage,
		Eg8010GeneratorFrequency,

		RDecade0Ohm,
		RDecade5Ohm,
		RDecade10Ohm,
		RDecade150Ohm,
		RDecade1_9kOhm,
		RDecade375kOhm,
		RDecade525kOhm,

		/// <summary>
		/// Range entries follow the decade entries and shift if one is added above them.
		/// </summary>
		RangeCurrHv,    // Current range for a 10 kV phase
		RangeVoltHv,    // Tension range, 10 kV

		RangeCurr3F,    // Current range from phase 3F
		RangeVolt3F0,   // Range voltage to 1000 V phase 3F
		RangeVolt3F1,   // Range voltage to 1000 V 3F phase

		RangeIlluminance, // Range illumination

		RangeTemperature // Temperature range
	}
}
