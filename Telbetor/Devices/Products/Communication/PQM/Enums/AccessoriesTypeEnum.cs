/*
 * Accessory types with non-consecutive explicit codes; unlisted numbers have no name.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum AccessoriesTypeEnum
{
	NoClamps,
	C4 = 4,
	C5 = 6,
	C6 = 10,
	C7 = 14,
	F1_F2_F3_F4 = 18,
	FS2 = 22,
	FSX3 = 26
}
