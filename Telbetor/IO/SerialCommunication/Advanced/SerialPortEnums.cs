using System;

namespace Telbetor.IO.SerialCommunication.Advanced;

/// <summary>
/// Specifies both standard RS-232 and nonstandard baud rates supported by the serial driver
/// </summary>
public enum Baudrate : int
{
	/// <summary>
	/// Default
	/// </summary>
	None = 0,

	/// <summary>
	/// 300 bps
	/// </summary>
	Bauds300 = 300,

	/// <summary>
	/// 600 bps
	/// </summary>
	Bauds600 = 600,

	/// <summary>
	/// 1200 bps
	/// </summary>
	Bauds1200 = 1200,

	/// <summary>
	/// 2400 bps
	/// </summary>
	Bauds2400 = 2400,

	/// <summary>
	/// 4800 bps
	/// </summary>
	Bauds4800 = 4800,

	/// <summary>
	/// 9600 bps
	/// </summary>
	Bauds9600 = 9600,

	/// <summary>
	/// 19200 bps
	/// </summary>
	Bauds19200 = 19200,

	/// <summary>
	/// 38400 bps
	/// </summary>
	Bauds38400 = 38400,
	/// <summary>
	/// 57600 bps
	/// </summary>
	Bauds57600 = 57600,

	/// <summary>
	/// 115200 bps
	/// </summary>
	Bauds115200 = 115200,

	/// <summary>
	/// 230400 bps
	/// </summary>
	Bauds230400 = 230400,

	/// <summary>
	/// 250000 bps
	/// </summary>
	Bauds250000 = 250000,

	/// <summary>
	/// 256000 bps
	/// </summary>
	Bauds256000 = 256000,

	/// <summary>
	/// 460800 bps
	/// </summary>
	Bauds460800 = 460800,

	/// <summary>
	/// 500000 bps
	/// </summary>
	Bauds500000 = 500000,

	/// <summary>
	/// 576000 bps
	/// </summary>
	Bauds576000 = 576000,

	/// <summary>
	/// 921600 bps
	/// </summary>
	Bauds921600 = 921600,

	/// <summary>
	/// 1152000 bps
	/// </summary>
	Bauds1152000 = 1152000
}

/// <summary>
/// Parity is an error-checking procedure in which the number of 1's must always be the same - either odd or even. Parity can
/// be checked by hardware or obtained from the result of a simple addition of all values
/// </summary>
public enum Parity : int
{
	/// <summary>
	/// No parity bit is set
	/// </summary>
	NoParity = 0,

	/// <summary>
	/// Alias of NoParity
	/// </summary>
	None = NoParity,

	/// <summary>
	/// The parity bit is set to keep the number of ones odd
	/// </summary>
	OddParity,

	/// <summary>
	/// The parity bit is set to keep the number of ones even
	/// </summary>
	EvenParity,

	/// <summary>
	/// Alias of EvenParity
	/// </summary>
	Even = EvenParity,

	/// <summary>
	/// The parity bit is always set to 1
	/// </summary>
	MarkParity
}

/// <summary>
/// The number of stop bits used for asynchronous data information transfer. Stop bit is a signal showing the time gap
/// between the transmissions of individual bytes of information
/// </summary>
public enum StopBits : int
{
	/// <summary>
	/// One stop bit is set
	/// </summary>
	OneStopBit = 0,

	/// <summary>
	/// Aliases of OneStopBit
	/// </summary>
	One = OneStopBit,
	ONESTOPBIT = OneStopBit,

	/// <summary>
	/// 1.5 stop bits are set
	/// </summary>
	OnePointFiveStopBit,

	/// <summary>
	/// Two stop bits are set
	/// </summary>
	TwoStopBits
}

/// <summary>
/// Flow control protocols are required when overrun might happen on one of the sides in the connection. Software protocol
/// is used to stop/restart the data transfer by special characters while hardware protocols are based on using special
/// cables
/// </summary>
public enum DtrControl : int
{
	/// <summary>
	/// Disables the Data Terminal Ready (DTR) line when the device is opened and leaves it disabled
	/// </summary>
	Disabled = 0,

	/// <summary>
	/// Alias of Disabled
	/// </summary>
	Disable = Disabled,

	/// <summary>
	/// Enables the Data Terminal Ready (DTR) line when the device is opened and leaves it on
	/// </summary>
	Enabled,

	/// <summary>
	/// Alias of Enabled
	/// </summary>
	Enable = Enabled,

	/// <summary>
	/// Enables DTR handshaking. If handshaking is enabled, it is an error for the application to adjust the line by using the
	/// <see cref="EscapeFunction.SetDtrUp"/> and <see cref="EscapeFunction.SetDtrDown"/> functions
	/// </summary>
	Handshake
}

/// <summary>
/// Flow control protocols are required when overrun might happen on one of the sides in the connection. Software protocol
/// is used to stop/restart the data transfer by special characters while hardware protocols are based on using special
/// cables
/// </summary>
public enum RtsControl : int
{
	/// <summary>
	/// Disables the Request to Send (RTS) line when device is opened and leaves it disabled
	/// </summary>
	Disabled = 0,

	/// <summary>
	/// Alias of Disabled
	/// </summary>
	Disable = Disabled,

	/// <summary>
	/// Enables the Request to Send (RTS) line when device is opened and leaves it on
	/// </summary>
	Enabled,

	/// <summary>
	/// Alias of Enabled
	/// </summary>
	Enable = Enabled,

	/// <summary>
	/// Enables RTS handshaking. The driver raises the RTS line when the input buffer has less than one-half of
	/// free space, lowers the RTS line when buffer has more than three-quarters of free space. If handshaking is enabled, it
	/// is an error for the application to adjust the line by using the <see cref="EscapeFunction.SetRtsUp"/> and <see cref="EscapeFunction.SetRtsDown"/>
	/// functions
	/// </summary>
	Handshake,

	/// <summary>
	/// Specifies that the RTS line will be high if bytes are available for transmission. After all buffered bytes have been sent,
	/// the RTS line will be low
	/// </summary>
	Toggle
}

/// <summary>
/// Event types which might occur on receiving and transmitting of data - <see cref="SerialPortDevice.WaitCommEvent"/>
/// </summary>
[Flags]
public enum EventType
{
	/// <summary>
	/// A character was received and placed in the input buffer
	/// </summary>
	RXCharacter = 0x0001,

	/// <summary>
	/// A character is sucessfully placed into the receive buffer
	/// </summary>
	NewCharacterReceived = 0x0002,

	/// <summary>
	/// The last character in the output buffer was sent
	/// </summary>
	OutputBufferEmpty = 0x0004,

	/// <summary>
	/// The CTS (clear-to-send) signal changed state
	/// </summary>
	CtsSwitched = 0x0008,

	/// <summary>
	/// The DSR (data-set-ready) signal changed state
	/// </summary>
	DsrSwitched = 0x0010,

	/// <summary>
	/// The RLSD (receive-line-signal-detect) signal changed state
	/// </summary>
	RlsdSwitched = 0x0020,

	/// <summary>
	/// A break was detected on input
	/// </summary>
	BreakDetected = 0x0040,

	/// <summary>
	/// A line-status error occurred. Line-status errors are framing, overrun, and parity
	/// </summary>
	PortError = 0x0080,

	/// <summary>
	/// A ring indicator was detected
	/// </summary>
	RingDetected = 0x0100
}

/// <summary>
/// Operations requested by ClearCommError API method. <see cref="SerialPortDevice.ClearError"/>
/// </summary>
[Flags]
public enum OperationType
{
	/// <summary>
	/// Terminates all pending write operations
	/// </summary>
	AbortWrite = 0x00000001,

	/// <summary>
	/// Terminates all pending read operations
	/// </summary>
	AbortRead = 0x00000002,

	/// <summary>
	/// Clears the output buffer (if device has one) and causes it to terminate all pending write operations
	/// </summary>
	ClearOutputBuffer = 0x00000004,

	/// <summary>
	/// Clears the input buffer (if device has one) and causes it to terminate all pending read operations
	/// </summary>
	ClearInputBuffer = 0x00000008
}

/// <summary>
/// An escape function excutes an extended function specified by altering the behavior of the reading/writing comunication
/// device operations
/// </summary>
public enum EscapeFunction
{
	/// <summary>
	/// No function. Disables all of the extended functions
	/// </summary>
	None,

	/// <summary>
	/// Acts as if an XOFF character has been received. If the driver is able to stop transmitting, it will place the
	/// character in the transmit queue and then stop
	/// </summary>
	SetXOff,

	/// <summary>
	/// Acts as if an XON character has been received. The XON character will be placed at the front of the queue
	/// so it will be the next character transmitted
	/// </summary>
	SetXOn,

	/// <summary>
	/// Raises the Request To Send (RTS) line
	/// </summary>
	SetRtsUp,

	/// <summary>
	/// Lowers the Request To Send (RTS) line
	/// </summary>
	SetRtsDown,

	/// <summary>
	/// Raises the Data Terminal Ready (DTR) line
	/// </summary>
	SetDtrUp,

	/// <summary>
	/// Lowers the Data Terminal Ready (DTR) line
	/// </summary>
	SetDtrDown,

	/// <summary>
	/// Suspends character transmission and places the transmission line in a break state until the EscapeFunction.ClearBreak
	/// extended function (or the <see cref="EscapeFunction.SetBreakDown"/>) extended function is called.
	/// NOTE: EV (event) characters are still transmitted
	/// </summary>
	SetBreakUp = 8,

	/// <summary>
	/// Restores character transmission and places the transmission line in a nonbreak state. The
	/// <see cref="EscapeFunction.SetBreakUp"/> extended function places the transmission hardware in the break state; the
	/// <see cref="EscapeFunction.SetBreakDown"/> extended function restores the transmission hardware to a nonbreak
	/// (normal) state
	/// </summary>
	SetBreakDown = 9
}
