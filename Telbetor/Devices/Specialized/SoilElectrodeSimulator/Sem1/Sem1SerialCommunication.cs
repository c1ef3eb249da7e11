using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.IO.SerialCommunication;
using Telbetor.Security;
using System.Text;

namespace Telbetor.Devices.Specialized.SoilElectrodeSimulator.Sem1;

/// <summary>
/// Represents serial communication with SEM-! soil electrode simulator.
/// </summary>
public class Sem1SerialCommunication : SerialPortDeviceCommunicationWithFrameBuilder<Sem1FrameBuilder>
{
	/// <summary>
	/// Signal acknowledge.
	/// </summary>
	protected const int SignalAck = 6;

	/// <summary>
	/// Signal not acknowledge.
	/// </summary>
	protected const int SignalNAck = 21;

	/// <summary>
	/// Number of bytes to read.
	/// </summary>
	private int m_NumberOfBytesToRead = 200;

	/// <summary>
	/// Number of communication attempts.
	/// </summary>
	private int m_CommunicationAttempts = 3;

	/// <summary>
	/// Value representing number of communication attempts.
	/// </summary>
	protected virtual int CommunicationAttempts
	{
		get => m_CommunicationAttempts;
		set => m_CommunicationAttempts = value;
	}

	/// <summary>
	/// Number of bytes to read from communication.
	/// </summary>
	protected int NumberOfBytesToRead
	{
		get => m_NumberOfBytesToRead;
		set => m_NumberOfBytesToRead = value;
	}

	/// <summary>
	/// Obtains device's model name.
	/// </summary>
	/// <returns>Model name.</returns>
	/// <exception cref="AnswerIncorrectException">Thrown when answer incorrect.</exception>
	public virtual string ObtainDeviceName()
	{
		// Must be set before communicating, because the exchange reads NumberOfBytesToRead bytes.
		// A 15-byte reply is 13 model-name bytes followed by the two bytes the CRC check excludes.
		NumberOfBytesToRead = 15;
		CommunicateWithCrcConfirmation(FrameBuilder.CreateIdentificationFrame());

		if (SerialPort.BytesRead != 15)
		{
			throw new AnswerIncorrectException(Device);
		}

		// Only the 13 name bytes are decoded, so the trailing two bytes never appear in the name.
		string modelName = Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 13);
		return modelName;
	}

	/// <summary>
	/// Gets serial number of device.
	/// </summary>
	/// <returns>Device's serial number.</returns>
	public string GetSerialNumber()
	{
		// An 8-byte reply is six serial-number characters plus the two trailing bytes.
		NumberOfBytesToRead = 8;
		CommunicateWithCrcConfirmation(FrameBuilder.CreateGetSerialNumberFrame());
		if (SerialPort.BytesRead != 8)
		{
			throw new AnswerIncorrectException(Device);
		}

		return Encoding.ASCII.GetString(SerialPort.GetInputBuffer(), 0, 6);
	}

	/// <summary>
	/// Sets the serial number on device.
	/// </summary>
	/// <param name="serialNumber">Serial number to set.</param>
	/// <exception cref="AnswerIncorrectException">Thrown when exception incorrect.</exception>
	public void SetSerialNumber(byte[] serialNumber)
	{
		NumberOfBytesToRead = 3;
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSetSerialNumberFrame(serialNumber));

		// Only the first reply byte is checked; anything other than SignalAck, including
		// SignalNAck, throws.
		if (SerialPort.InputBufferBytes[0] != SignalAck)
		{
			throw new AnswerIncorrectException(Device);
		}
	}

	/// <summary>
	/// Sets a relay on or off.
	/// </summary>
	/// <param name="relayNumber">Number of relay to switch.</param>
	/// <param name="onOff">True to switch on, false to switch off realy.</param>
	/// <exception cref="AnswerIncorrectException">Thrown when exception incorrect.</exception>
	public void SetRelay(byte relayNumber, bool onOff)
	{
		NumberOfBytesToRead = 3;
		CommunicateWithCrcConfirmation(FrameBuilder.CreateSetRelayFrame(relayNumber, onOff));

		if (SerialPort.InputBufferBytes[0] != SignalAck)
		{
			throw new AnswerIncorrectException(Device);
		}
	}

	/// <summary>
	/// Switches off all electrodes.
	/// </summary>
	/// <exception cref="AnswerIncorrectException">Thrown when exception incorrect.</exception>
	public void DisconnectAllElectrodes()
	{
		NumberOfBytesToRead = 3;
		CommunicateWithCrcConfirmation(FrameBuilder.CreateDisconnectAllElectrodesFrame());

		if (SerialPort.InputBufferBytes[0] != SignalAck)
		{
			throw new AnswerIncorrectException(Device);
		}
	}

	/// <summary>
	/// Communicates with device using given frame.
	/// </summary>
	/// <param name="initialFrame">Frame to communicate with.</param>
	/// <param name="attempts">Number of attempts.</param>
	/// <exception cref="NoResponseException">Thrown when device didnt respond.</exception>
	/// <exception cref="ArgumentNullException">Thrown when frame null.</exception>
	/// <exception cref="AnswerIncorrectException">Thrown when answer incorrect.</exception>
	/// <exception cref="PortOperationException">Thrown then port exception occured.</exception>
	protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame, int attempts)
	{
		if (initialFrame == null)
		{
			throw new ArgumentNullException(nameof(initialFrame));
		}

		// The output buffer is filled once, so every retry resends the identical frame.
		SerialPort.SetOutputBuffer(initialFrame);

		// Counts down so that i == 1 marks the last attempt. CRC failures and empty reads are
		// retried silently until then. A failed port write or read throws at once without
		// retrying.
		for (int i = attempts; i > 0; i--)
		{
			if (SerialPort.Write(initialFrame.Length))
			{
				if (SerialPort.Read(NumberOfBytesToRead, 0))
				{
					if (SerialPort.BytesRead > 0)
					{
						// The CRC check treats all but the last two received bytes as data.
						if (!StandardCrcHelper.DataCorrect(SerialPort.GetInputBuffer(), SerialPort.BytesRead - 2))
						{
							if (i == 1)
							{
								throw new AnswerIncorrectException(Device);
							}
						}
						else
						{
							// A valid CRC ends the retries; callers then check reply length or
							// content themselves.
							break;
						}
					}
					else
					{
						if (i == 1)
						{
							throw new NoResponseException(Device);
						}
					}
				}
				else
				{
					throw new PortOperationException();
				}
			}
			else
			{
				throw new PortOperationException();
			}
		}
	}

	/// <summary>
	/// Communicates with device using given frame.
	/// </summary>
	/// <param name="initialFrame">Frame to communicate with.</param>
	/// <exception cref="NoResponseException">Thrown when device didnt respond.</exception>
	/// <exception cref="ArgumentNullException">Thrown when frame null.</exception>
	/// <exception cref="AnswerIncorrectException">Thrown when answer incorrect.</exception>
	/// <exception cref="PortOperationException">Thrown then port exception occured.</exception>
	protected virtual void CommunicateWithCrcConfirmation(byte[] initialFrame) => CommunicateWithCrcConfirmation(initialFrame, CommunicationAttempts);
}
