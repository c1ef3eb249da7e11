/*
 * Declares control of a power supply with plus and minus outputs: set voltage, current limit or
 * both, read them back, switch all outputs off and toggle standby.
 */
namespace Telbetor.Devices.Specialized.LinearPowerSupply
{
	public interface ILinearPowerSupplyFunctionality
	{
		void SetDCVoltage(double voltage,double maxCurrent);
		void SetDCPlusVoltage(double voltage);

		void SetDCMinusVoltage(double voltage);
		void SetDCPlusVoltage(double voltage, double maxCurrent);
		void SetDCMinusVoltage(double voltage, double maxCurrent);

		double GetDCPlusVoltage();
		double GetDCMinusVoltage();

		void SetDCPlusMaxCurrent(double current);
		void SetDCMinusMaxCurrent(double current);
		/// <summary>
		/// These overloads take the current first, unlike SetDCPlusVoltage(voltage, maxCurrent),
		/// which takes the voltage first.
		/// </summary>
		void SetDCPlusMaxCurrent(double current, double voltage);
		void SetDCMinusMaxCurrent(double current, double voltage);

		double GetDCPlusCurrent();
		double GetDCMinusCurrent();

		void SetAllPowerSupplyOutputsOff();

		double ObtainDC();
		void SetPowerSupplyStandby(bool state);

	}
}
