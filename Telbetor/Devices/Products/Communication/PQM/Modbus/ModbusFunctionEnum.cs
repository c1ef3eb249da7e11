namespace Telbetor.Devices.Products.Communication.PQM.Modbus;

/// <summary>
/// Modbus function code sent in byte 3 of every PQM request; the device answers with ACK (0x06) or
/// NAK (0x15) in the same place.
/// </summary>
public enum ModbusFunctionEnum : byte
{
	/// <summary>
	/// First user-defined Modbus function code, carrying the PQM command set.
	/// </summary>
	Generic = 0x41
}
