/*
 * Declares a serial-port-style connection contract: settings for device control, total read and
 * write timeouts and device name, plus connect, read, write, flush and buffer-discard operations.
 */
using Telbetor.IO.SerialCommunication;

namespace Telbetor.Hal.SocketSerialPort;

/// <summary>
/// Interface that declares SocketSerialPortAdapter public member definitions.
/// </summary>
public interface ISocketSerialPortAdapter
{
	DeviceControlBlock DeviceControlBlock { get; set; }
	uint ReadTotalTimeout { get; set; }
	uint WriteTotalTimeout { get; set; }
	string CurrentDeviceName { get; set; }
	bool IsConnected();

	void OpenConnection();
	void CloseConnection();
	int Read(byte[] buffer, int offset, int count);
	/// <summary>
	/// Unlike Read, this takes no offset parameter.
	/// </summary>
	void Write(byte[] buffer, int count);
	void Flush();
	void DiscardOutBuffer();
	void DiscardInBuffer();
}
