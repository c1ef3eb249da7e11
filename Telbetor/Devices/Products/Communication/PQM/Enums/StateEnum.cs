/*
 * Byte-sized device state codes; values between and beyond those listed have no name.
 */
namespace Telbetor.Devices.Products.Communication.PQM.Enums;

public enum StateEnum : byte
{
	StopRegistration = 1,
	Registration = 2,
	Reserve1 = 3,
	IncorrectCoeffictions = 10,
	Reserve2 = 11,
	CalibrationMode = 0xF,
	Reserve3 = 0x10,
	Error = 0x64
}
