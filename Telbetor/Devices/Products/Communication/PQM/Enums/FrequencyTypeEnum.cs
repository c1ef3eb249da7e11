/*
 * Selects a 50 Hz or 60 Hz mains frequency, stored as 0 and 1.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum FrequencyTypeEnum
{
	_50Hz,
	_60Hz
}
