/*
 * Controller for AUTOISO2511 meters. It forwards the upgrade and bootloader steps one-to-one to
 * the port communication object, which takes the frames built above. Discovery and the connection
 * test both read the device name string and cut fields out of it at fixed character positions.
 * Every failure in those two methods, including a name too short to slice, is caught and returned
 * in the result object rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Major.MIC.MIC2511;
using Telbetor.Devices.Properties;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.AUTOISO2511;

public abstract class Autoiso2511SerialController<TSerialPortCommunication, TFrameBuilder> : ElvaLixSerialController<TSerialPortCommunication, TFrameBuilder>, IDebugService, IControllerTestability where TSerialPortCommunication : Autoiso2511SerialPortCommunication<TFrameBuilder>, new() where TFrameBuilder : Autoiso2511FrameBuilder, new()
{
	public override uint ReadTotalTimeout => MIC2511CommunicationTimeouts.AUTOISO2511CommunicationTimeout;

	public List<string> MeterHwTypes => MIC2511SerialController.MeterHwTypes;

	public override string CoeffABattery => throw new NotImplementedException();
	public override string CoeffBBattery => throw new NotImplementedException();

	public override double GetSupplyVoltageBit()
	{
		throw new NotImplementedException();
	}

	public void UpgradeEraseMemoryEnterCalibrationMode()
	{
		SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();
	}

	public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
	{
		SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);
	}

	public void UpgradeSendCrcAndComplete(ushort crc)
	{
		SerialCommunication.UpgradeSendCrcAndComplete(crc);
	}

	public bool CheckBootloaderMode()
	{
		return SerialCommunication.CheckBootloaderMode();
	}

	public string ObtainDeviceType()
	{
		return SerialCommunication.ObtainDeviceType();
	}

	/// <summary>
	/// Parsing relies on this name layout: characters 0–5 are the serial number, character 6 and
	/// characters 7–8 form the version, and characters 10–16 are the model. For example, model
	/// characters "ABC1234" become "ABC-1234", and version characters "1","23" become "1.23". A
	/// name shorter than 17 characters makes Substring throw, which the catch below turns into
	/// OperationResult false.
	/// </summary>
	public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
	{
		DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
		try
		{
			string text = SerialCommunication.ObtainDeviceName();
			deviceDiscoveryResult.DeviceName = text.Substring(10, 3) + "-" + text.Substring(13, 4);
			deviceDiscoveryResult.SerialNumber = text.Substring(0, 6);
			deviceDiscoveryResult.SoftwareVersion = text[6] + "." + text.Substring(7, 2);
			deviceDiscoveryResult.OperationResult = true;
		}
		catch (Exception ex)
		{
			// The exception message becomes the error text, so callers receive any communication
			// or slicing error only through this result.
			deviceDiscoveryResult.OperationResult = false;
			deviceDiscoveryResult.ErrorMessage = ex.Message;
		}
		return deviceDiscoveryResult;
	}

	public override ControllerTestResult TestOpenedController()
	{
		ControllerTestResult controllerTestResult = new ControllerTestResult();
		try
		{
			string deviceName = SerialCommunication.ObtainDeviceName();
			// The same seven model characters that discovery splits with a dash are used here
			// unsplit.
			string meterDeviceName = deviceName.Substring(10, 7);
			// The test passes when at least one entry of MeterDeviceNames occurs inside the model
			// string. An empty MeterDeviceNames always fails.
			if (MeterDeviceNames.Where((string device) => meterDeviceName.Contains(device)).Count() == 0)
			{
				// This is caught just below, so a model mismatch is reported as TestResult false
				// with this exception's message.
				throw new AnswerIncorrectException(base.Device);
			}
			controllerTestResult.TestResult = true;
			controllerTestResult.TestMessage = $"{Resources.M_ConnectionSetWith} {meterDeviceName}";
		}
		catch (Exception ex)
		{
			controllerTestResult.TestMessage = ex.Message;
			controllerTestResult.TestResult = false;
		}
		return controllerTestResult;
	}
}
