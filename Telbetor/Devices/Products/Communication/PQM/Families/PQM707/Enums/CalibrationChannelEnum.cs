/*
 * Channel codes reuse 0 to 3, so converting a value to its name may give any alias.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM707.Enums;

public enum CalibrationChannelEnum
{
	OffsetVoltageUxN,
	OffsetVoltageUxPe,
	CorrectionCMRR = 0,
	VoltageUxN = 0,
	VoltageUxPe = 1,
	OffsetFlexClamps = 3,
	OffsetHardClamps = 2,
	FlexClamps = 3,
	HardClamps = 2
}
