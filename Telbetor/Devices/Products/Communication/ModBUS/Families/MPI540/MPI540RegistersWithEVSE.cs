/*
 * Register addresses for the EVSE variant; 0xFA1 to 0xFA3 have no member.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

public enum MPI540RegistersWithEVSE
{
	evseCalibrationValue = 0xFA0, // 4000
	MeasureMode = 0xFA4,
	MeasureType = 0xFA5,
	MainsType = 0xFA6,
	MeasurePair = 0xFA7,
}
