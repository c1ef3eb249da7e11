/*
 * Declares DC current and voltage reads, a current-read preparation step, and a connection check.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540PV.Interfaces;

public interface IMeasurementPV
{
	void PrepareCurrentDCMeasurement();
	double GetCurrentDCMeasure();
	double GetVoltageDCMeasure();
	bool CheckPVM1Connected();
}
