/*
 * Declares range control and multimeter operations. Readings come back as double, and the voltage
 * readings, the resistance reading and each SetMode call also have an overload taking a
 * MeasurementRate.
 */
namespace Telbetor.Devices.Specialized.Multimeter
{
    public interface IMeasurementRange
    {
		void SetManualRange(double MaxExpectedValue);
		void SetAutoRange();
		void SetAutoRange(string funtion);
		double GetMeasurementRange();
		/// <summary>
		/// SetRange takes a VoltageRangeEnum, while SetManualRange takes a double maximum.
		/// </summary>
		void SetRange(VoltageRangeEnum voltageRange);

	}

	public interface IMultimeterFunctionality
	{
		void SetReset();

		/// <summary>
		/// useAutoRange defaults to true, so a caller that omits it passes true.
		/// </summary>
		double GetACVoltage(bool useAutoRange = true);
		double GetACVoltage(MeasurementRate rate, bool useAutoRange = true);

		double GetDCVoltage(bool useAutoRange = true);
		double GetDCVoltage(MeasurementRate rate, bool useAutoRange = true);

		/// <summary>
		/// Current readings take a CurrentRangeEnum rather than an auto-range flag.
		/// </summary>
		double GetACCurrent(CurrentRangeEnum range);
		double GetFrequency();

		double GetDCCurrent(CurrentRangeEnum range);
		double GetResistance();
		double GetResistance(MeasurementRate rate);

		double ObtainValue();

		void SetModeACVoltage();
		void SetModeDCVoltage();
		void SetModeACCurrent();
		void SetModeDCCurrent();
		void SetModeResistance();

		void SetModeACVoltage(MeasurementRate rate);
		void SetModeDCVoltage(MeasurementRate rate);
		void SetModeACCurrent(MeasurementRate rate);
		void SetModeDCCurrent(MeasurementRate rate);
		void SetModeResistance(MeasurementRate rate);
		

		void SetTrigger(TriggerEnum triggerSettings);
		
		double GetTriggerMeasurment(int delay);

		void PrepareRemoteMode();
		void PrepareLocalMode();
		
	}
}
