namespace Telbetor.Devices.Products.Communication.PQM.Modbus;

/// <summary>
/// Command ids of the PQM frame (byte 2, after the length). The close-connection id (0x0A) and the
/// family commands (0x74 accessories of the PQM707, 0xD0/0xD2 CMRR and offset of the PQM700) are
/// set by the frame builders themselves and are not repeated here.
/// </summary>
public enum FunctionsEnum : byte
{
	Identification = 0x01,
	EnterPin = 0x02,
	ReadSinglePhaseParameters = 0x20,
	ReadHarmonics = 0x21,
	ReadAccessories = 0x22,
	ReadConfigurationPoint = 0x30,
	SetConfigurationPoint = 0x31,
	RecordControl = 0x32,
	LoadCoefficients = 0xC0,
	WriteCoefficients = 0xC1,
	SetCalibrationChannel = 0xC2,
	MeasureCalibrationParameter = 0xD1,
	ServiceCheckStatus = 0xE0,
	ServiceSetReferenceTime = 0xE1,
	ServiceCheckVersionWifi = 0xE2,
	ServiceUpdateFirmware = 0xE3
}
