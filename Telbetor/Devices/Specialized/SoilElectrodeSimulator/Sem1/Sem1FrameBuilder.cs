using Telbetor.Devices.Communication;
using Telbetor.Security;

namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator.Sem1;

/// <summary>
/// Frame builder for SEM-1 soil electrode simulator.
/// </summary>
public class Sem1FrameBuilder : DeviceCommunicationFrameBuilder
{
	/// <summary>
	/// Creates identification frame.
	/// </summary>
	/// <returns>Frame.</returns>
	internal byte[] CreateIdentificationFrame()
	{
		byte[] returnValue = new byte[4];
		// The first byte is the frame length minus three; for this 4-byte frame it is 1. The CRC
		// is computed over the whole array, including trailing zero bytes.
		returnValue[0] = (byte)(returnValue.Length - 3);
		returnValue[1] = (byte)'V';

		returnValue = StandardCrcHelper.AppendCrc(returnValue);

		return returnValue;
	}

	/// <summary>
	/// Creates frame to disconnect all electrodes.
	/// </summary>
	/// <returns>Frame to create.</returns>
	internal byte[] CreateDisconnectAllElectrodesFrame()
	{
		byte[] returnValue = new byte[4];
		returnValue[0] = (byte)(returnValue.Length - 3);
		returnValue[1] = (byte)'Q';

		returnValue = StandardCrcHelper.AppendCrc(returnValue);		
		return returnValue;
	}

	/// <summary>
	/// Creates frame to set serial number.
	/// </summary>
	/// <returns>Initialized frame.</returns>
	internal byte[] CreateSetSerialNumberFrame(byte[] serialNumber)
	{
		byte[] returnValue = new byte[11];
		returnValue[0] = (byte)(returnValue.Length - 3);
		returnValue[1] =
		returnValue[2] = (byte)'s';

		// Only the first six bytes of serialNumber are used. A shorter array throws
		// IndexOutOfRangeException before any frame is built.
		returnValue[3] = serialNumber[0];
		returnValue[4] = serialNumber[1];
		returnValue[5] = serialNumber[2];
		returnValue[6] = serialNumber[3];
		returnValue[7] = serialNumber[4];
		returnValue[8] = serialNumber[5];

		returnValue = StandardCrcHelper.AppendCrc(returnValue);

		return returnValue;
	}

	/// <summary>
	/// Creates frame to get number.
	/// </summary>
	/// <returns>Initialized frame.</returns>
	internal byte[] CreateGetSerialNumberFrame()
	{
		byte[] returnValue = new byte[5];
		returnValue[0] = (byte)(returnValue.Length - 3);
		returnValue[1] = (byte)'s';
		returnValue[2] = (byte)'g';
		returnValue = StandardCrcHelper.AppendCrc(returnValue);

		return returnValue;
	}

	/// <summary>
	/// Creates frame to set relay.
	/// </summary>
	/// <param name="relayNumber">Relay number.</param>
	/// <param name="onOff">True if on.</param>
	/// <returns>Initialized frame.</returns>
	internal byte[] CreateSetRelayFrame(byte relayNumber, bool onOff)
	{
		byte[] returnValue = new byte[6];
		returnValue[0] = (byte)(returnValue.Length - 3);
		returnValue[1] = (byte)'K';
		// Relay state is sent as 1 for on and 0 for off.
		returnValue[2] = relayNumber;
		returnValue[3] = (byte)(onOff ? 1 : 0);

		returnValue = StandardCrcHelper.AppendCrc(returnValue);
		return returnValue;
	}
}
