/*
 * Generic serial-port device controller built on SerialPortDeviceController, whose
 * SerialCommunication, SerialPort, ControllerSettings and Device it uses throughout. Connection
 * checks compare the name the device reports with SerialCommunication.DeviceNameToSearch. The
 * check runs either on an already open port or by opening the configured port and closing it
 * again, and AutoDetectSettings repeats the closed check over ranked COM ports. Port-state,
 * serial-number, work-time, memory and EEPROM calls pass straight through to SerialCommunication.
 * FlashSend validates, pads and CRC-protects an image before sending it in chunks, publishing
 * FlashSendProgress as it goes.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.CrossDevice.Interfaces;
using Telbetor.Devices.Properties;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telbetor.Devices.CrossDevice;

public class CrossSerialController<TSerialCommunication, TFrameBuilder> : SerialPortDeviceController<TSerialCommunication, TFrameBuilder, SerialPortDeviceControllerSettings>, ICrossDeviceFunctionality, IControllerTestability, ISettingsAutodetection, IDiscoverableDeviceController, ISecureDevice
    where TSerialCommunication : CrossSerialCommunication<TFrameBuilder>, new()
    where TFrameBuilder : CrossFrameBuilder, new()
{
    /// <summary>
    /// Read from the frame builder on every access, so replacing the builder changes the page
    /// counts that the size checks below use.
    /// </summary>
    public uint FlashPageCount => SerialCommunication.FrameBuilder.FlashPageCount;

    public uint EepromPageCount => SerialCommunication.FrameBuilder.EepromPageCount;

    /// <summary>
    /// FlashSend sets this before each chunk as chunk index divided by chunk count. It therefore
    /// runs from 0 up to, but not including, 1: with FlashPageCount 4 the values are 0, 0.125, …,
    /// 0.875.
    /// </summary>
    public double FlashSendProgress { get; private set; }

    /// <summary>
    /// Expects the port to be open already. The test succeeds only if the reported name contains
    /// DeviceNameToSearch and its last three characters are not "Btl". If the name lacks the
    /// searched text, TestResult keeps whatever a new ControllerTestResult holds. Any exception,
    /// including the DeviceNeedUpdateException thrown here, becomes a failed result carrying the
    /// exception message.
    /// </summary>
    public ControllerTestResult TestOpenedController()
    {
        var testResult = new ControllerTestResult();
        try
        {
            var tmpDevice = SerialCommunication.ObtainDeviceName();

            if (tmpDevice.Contains(SerialCommunication.DeviceNameToSearch))
            {
                // Substring takes the last three characters. A name shorter than three characters
                // throws ArgumentOutOfRangeException, which the catch below turns into a failure.
                if (tmpDevice.Substring(tmpDevice.Length - 3, 3).Contains("Btl"))
                {
                    throw new DeviceNeedUpdateException(Device);
                }

                testResult.TestMessage = tmpDevice;
                testResult.TestResult = true;
            }
        }
        catch (Exception x)
        {
            testResult.TestResult = false;
            testResult.TestMessage = x.Message;
        }

        // Runs after the try/catch, so the busy-port record for this device name and port is
        // updated with the outcome whether the test passed or failed.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, testResult.TestResult);

        return testResult;
    }

    /// <summary>
    /// Opens the port named in ControllerSettings, compares names case-insensitively by
    /// upper-casing both, and always closes the port again afterwards. Unlike the opened test, it
    /// neither checks for "Btl" nor updates the busy-port record. AutoDetectSettings relies on this
    /// method setting SerialPort.PortName.
    /// </summary>
    public ControllerTestResult TestClosedController()
    {
        var testResult = new ControllerTestResult();
        try
        {
            SerialPort.PortName = ControllerSettings.PortName;
            testResult.TestResult = InitializeSerialPort();
            if (testResult.TestResult)
            {
                var tmpDevice = SerialCommunication.ObtainDeviceName();
                if (tmpDevice.ToUpper(CultureInfo.CurrentCulture).Contains(SerialCommunication.DeviceNameToSearch.ToUpper()))
                {
                    testResult.TestMessage = $"{Resources.M_ConnectionSetWith} {tmpDevice}";
                    testResult.TestResult = true;
                }
                else
                {
                    // A name mismatch fails without setting TestMessage.
                    testResult.TestResult = false;
                }
            }
        }
        catch (Exception x)
        {
            testResult.TestResult = false;
            testResult.TestMessage = x.Message;
        }

        // Placed after the catch so the port is released even when opening or querying threw.
        if (SerialPort.IsOpen)
        {
            SerialPort.Close();
        }

        return testResult;
    }

    /// <summary>
    /// The lambda writes into the captured result, and the value returned is whatever it held when
    /// Run returned. If the lambda never ran, the result is the freshly created
    /// ControllerTestResult.
    /// </summary>
    public ControllerTestResult TestClosedControllerInBackground()
    {
        var result = new ControllerTestResult();
        BackgroundProcedureController.Run(() =>
        {
            result = TestClosedController();
            return null;
        }, Resources.M_TestingDeviceControllerSettings);

        return result;
    }

    public ControllerTestResult TestOpenedControllerInBackground()
    {
        var result = new ControllerTestResult();
        BackgroundProcedureController.Run(() =>
        {
            result = TestOpenedController();
            return null;
        }, Resources.M_TestingDeviceControllerSettings);

        return result;
    }

    /// <summary>
    /// Closes the port first and returns false without scanning if closing fails. It then probes
    /// ports with TestClosedController in ranked order until one answers with the right name. A
    /// pending cancellation stops the scan with false. On success the settings keep the found port;
    /// otherwise the original port name is restored.
    /// </summary>
    public bool AutoDetectSettings(BackgroundWorker worker)
    {
        var result = true;
        if (SerialPort.IsOpen)
        {
            result = SerialPort.Close();
        }

        if (result)
        {
            var portNamesWithDescription = SerialPortHelpers.GetPortNamesWithDescription();
            var mCounter = 1;
            var portsCount = SerialPortHelpers.GetPortNames().Count();
            var currentPortName = ControllerSettings.PortName;

            // Takes the first run of uppercase ASCII letters at the start of the name or after a
            // non-word character. The match includes that preceding character: "my ABC" yields "
            // ABC".
            var regex = "(^|\\W)[A-Z]+";

            var shortDeviceName = Regex.Match(Device.Name, regex).Value;

            var portsWithDeviceName = portNamesWithDescription
                .Where(x => x.Value.Contains(shortDeviceName))
                .Select(x => x.Key)
                .DefaultIfEmpty(string.Empty)
                .ToArray();

            // The port already recorded as busy for this device, and the currently configured
            // port, are removed from the busy list so they are not pushed to the back.
            var occupiedPortName = SerialPort.GetBusyPortsName(Device.Name);
            var busyPortNames = SerialPort.GetBusyPortsNames()
                .Where(port => port != currentPortName && port != occupiedPortName)
                .ToList();

            // Rank 0 is a port whose description contains the short name, 1 is the configured
            // port, 2 is any other free port and 3 is a port busy for another device. OrderBy is
            // stable, so ports of equal rank keep the order in which GetPortNames returned them.
            var orderedPorts = SerialPortHelpers.GetPortNames().OrderBy(x =>
            {
                if (portsWithDeviceName.Contains(x))
                {
                    return 0;
                }

                if (x == currentPortName)
                {
                    return 1;
                }

                return busyPortNames.Contains(x) ? 3 : 2;
            });

            result = false;
            foreach (var portName in orderedPorts)
            {
                // When cancellation is pending, control falls through to the lines below, which
                // set false and stop the loop.
                if (!worker.CancellationPending)
                {
                    // Integer percentage of ports tried so far: the 3rd of 8 ports reports 3*100/8
                    // = 37.
                    worker.ReportProgress(mCounter * 100 / portsCount, $"{portName}, [{mCounter}/{portsCount}]");
                    mCounter++;
                    try
                    {
                        // The candidate goes into ControllerSettings first because
                        // TestClosedController reads the port name from there.
                        ControllerSettings.PortName = portName;
                        result = TestClosedController().TestResult;
                        if (result)
                        {
                            break;
                        }

                        continue;
                    }
                    catch (AnswerIncorrectException)
                    {
                        result = false;
                        continue;
                    }
                    catch (NoResponseException)
                    {
                        result = false;
                        continue;
                    }
                    catch (PortOperationException)
                    {
                        result = false;
                        continue;
                    }
                    catch (ArgumentNullException)
                    {
                        result = false;
                        continue;
                    }
                }

                result = false;
                break;
            }

            // After a successful probe, SerialPort.PortName holds the candidate that
            // TestClosedController just assigned.
            if (result)
            {
                ControllerSettings.PortName = SerialPort.PortName;
            }
            else
            {
                ControllerSettings.PortName = currentPortName;
            }
        }

        return result;
    }

    public string ObtainDeviceName()
    {
        return SerialCommunication.ObtainDeviceName();
    }

    /// <summary>
    /// The software version is the text after the first space of the device name: "NAME 2.1" gives
    /// "2.1". With no space, IndexOf returns −1, so the start becomes 0 and the whole name is used.
    /// Any exception becomes OperationResult false with its message.
    /// </summary>
    public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();
        try
        {
            result.DeviceName = SerialCommunication.ObtainDeviceName();
            result.SerialNumber = SerialCommunication.GetSerialNumber();
            result.SoftwareVersion = result.DeviceName.Substring(result.DeviceName.IndexOf(' ') + 1);

            result.OperationResult = true;
        }
        catch (Exception x)
        {
            result.OperationResult = false;
            result.ErrorMessage = x.Message;
        }

        return result;
    }

    public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
    {
        var result = new DeviceDiscoveryResult();
        BackgroundProcedureController.Run(() =>
        {
            result = ObtainDeviceDiscoveryParameters();
            return null;
        }, Resources.M_GettingDeviceAdditionalInformations);

        return result;
    }

    /// <summary>
    /// Returns false if the current port properties cannot be imported. It then sets 115200 baud, 8
    /// data bits, no parity and two stop bits, with RTS disabled and DTR enabled. Failing to apply
    /// the settings throws InvalidPortSettingsException instead of returning false, so callers see
    /// two different failure modes.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!SerialPort.ImportPortProperties())
        {
            return false;
        }

        var tmpPortParameters = SerialPort.DeviceControlBlock;

        tmpPortParameters.BaudRate = Baudrate.Bauds115200;
        tmpPortParameters.Parity = Parity.NoParity;
        tmpPortParameters.StopBits = StopBits.TwoStopBits;
        tmpPortParameters.ByteSize = 8;
        tmpPortParameters.EofCharacter = 200;

        tmpPortParameters.RtsControl = RtsControl.Disabled;
        tmpPortParameters.DtrControl = DtrControl.Enabled;

        SerialPort.SetDeviceControlBlock(tmpPortParameters);

        var tmpTimeouts = SerialPort.Timeouts;

        // In the Win32 COMMTIMEOUTS sense, interval timing is off and a whole read or write may
        // take 1000 ms plus 1 ms per byte: 10 bytes allow 1010 ms.
        tmpTimeouts.ReadIntervalTimeout = 0;
        tmpTimeouts.ReadTotalTimeoutConstant = 1000;
        tmpTimeouts.ReadTotalTimeoutMultiplier = 1;

        tmpTimeouts.WriteTotalTimeoutConstant = 1000;
        tmpTimeouts.WriteTotalTimeoutMultiplier = 1;

        var tmpDelays = SerialPort.Delays;
        SerialPort.SetTimeouts(tmpTimeouts, tmpDelays);

        // Oczyszczenie bufora nadawczego i odbiorczego
        SerialPort.Purge(true, true, true, true);

        if (!SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }

        return true;
    }

    /// <summary>
    /// Virtual, and SecureDevice calls it, so an override also changes what securing the device
    /// does.
    /// </summary>
    public virtual void ClearAll()
    {
        SerialCommunication.ClearAll();
    }

    /// <summary>
    /// Single-port calls go through SetGroupStates, so an override of that method applies to them
    /// as well.
    /// </summary>
    public void SetState(ResultParametersPort portResult, bool state)
    {
        var portStates = new List<PortStates>();
        portStates.Add(new PortStates(portResult, state));
        SetGroupStates(portStates);
    }

    public virtual void SetGroupStates(List<PortStates> portStates)
    {
        // An empty list returns without any traffic to the device.
        if (portStates.Count > 0)
        {
            SerialCommunication.SetGroupStates(portStates);
        }
    }

    /// <summary>
    /// Takes the first returned entry. If the transport returns an empty list, the List indexer
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public void GetState(ResultParametersPort portResult, out bool state)
    {
        var resultsParametersPort = new List<ResultParametersPort>();
        resultsParametersPort.Add(portResult);
        state = GetGroupStates(resultsParametersPort)[0].State;
    }

    public List<PortStates> GetGroupStates(List<ResultParametersPort> resultsParametersPort)
    {
        return SerialCommunication.GetGroupStates(resultsParametersPort);
    }

    /// <summary>
    /// Ustawianie numeru seryjnego
    /// </summary>
    /// <param name="serialNumber">Numer seryjny do ustawienia</param>
    public void SetSerialNumber(string serialNumber)
    {
        SerialCommunication.SetSerialNumber(serialNumber);
    }

    /// <summary>
    /// Pobieranie całkowitego czasu pracy
    /// </summary>
    public TimeSpan GetWorkTime()
    {
        return SerialCommunication.GetWorkTime();
    }

    /// <summary>
    /// Wysyłanie zawartości flasha
    /// </summary>
    /// <param name="flashContent">Zawartość flasha w listy bajtów</param>
    public void FlashSend(List<byte> flashContent)
    {
        // The image must hold between 1 and FlashPageCount*256 − 1 bytes, otherwise
        // ArgumentOutOfRangeException is thrown with the byte count as its parameter name.
        if (flashContent.Count >= FlashPageCount * 256 || flashContent.Count == 0)
        {
            throw new ArgumentOutOfRangeException(flashContent.Count.ToString());
        }

        // Scans the image for DeviceNameToSearch as a byte sequence, comparing each character cast
        // to byte. The match counter resets to 0 on any mismatch. If the full name is never found,
        // the image is rejected for this device type.
        int streamCounter = 0;
        var isProperFlasContent = false;
        foreach (var c in flashContent)
        {
            if ((byte)SerialCommunication.DeviceNameToSearch[streamCounter] == c)
            {
                if (streamCounter == SerialCommunication.DeviceNameToSearch.Length - 1)
                {
                    isProperFlasContent = true;
                    break;
                }

                streamCounter++;
            }
            else
            {
                streamCounter = 0;
            }
        }

        if (!isProperFlasContent)
        {
            throw new ArgumentOutOfRangeException("Incorrect software type for device: " + SerialCommunication.DeviceNameToSearch);
        }

        // Builds a buffer of FlashPageCount*256 − 2 bytes, copying the image and filling the
        // remainder with 0xFF. With FlashPageCount 4 and a 1000-byte image, the buffer is 1022
        // bytes, 22 of them 0xFF, and then the CRC is appended.
        var tmpFlash = new List<byte>();
        for (var i = 0; i < FlashPageCount * 256 - 2; i++)
        {
            if (i < flashContent.Count)
            {
                tmpFlash.Add(flashContent[i]);
            }
            else
            {
                tmpFlash.Add(0xff);
            }
        }

        StandardCrcHelper.AppendCrc(tmpFlash);
        var tmpFlashPageSize = SerialCommunication.FrameBuilder.FlashPageSize;

        // Sends FlashPageCount*2 chunks of FlashPageSize bytes, chunk i starting at byte
        // i*FlashPageSize. GetRange throws ArgumentException if a chunk would run past the end of
        // the buffer.
        for (ushort i = 0; i < FlashPageCount * 2; i++)
        {
            FlashSendProgress = i / (FlashPageCount * 2.0);
            var tmpPack = tmpFlash.GetRange(i * tmpFlashPageSize, tmpFlashPageSize).ToArray();
            SerialCommunication.PageFlashSend(i, tmpPack);
        }
    }

    /// <summary>
    /// Pobieranie postępu wysyłania fłasha
    /// </summary>
    /// <returns>Wielkość postępu 0-1</returns>
    public double GetFlashSendProgress()
    {
        return FlashSendProgress;
    }

    /// <summary>
    /// Zmiana trybu użytkownika bootloadera
    /// <param name="bootUserMode">Tryb bootowania</param>
    /// </summary>
    public void ChangeBootUserMode(BootUserMode bootUserMode)
    {
        SerialCommunication.ChangeBootUserMode(bootUserMode);
    }

    /// <summary>
    /// Wysyłanie zawartości EEPROM
    /// </summary>
    /// <param name="eepromContent">Zawartość eeprom w listy bajtów</param>
    public void EepromSend(List<byte> eepromContent)
    {
        // The EEPROM image must be exactly EepromPageCount*256 bytes. It is sent as
        // EepromPageCount*2 halves of 128 bytes, half i covering bytes i*128 to i*128+127: with
        // EepromPageCount 8 that is 2048 bytes in 16 halves.
        if (eepromContent.Count != EepromPageCount * 256)
        {
            throw new ArgumentOutOfRangeException(eepromContent.Count.ToString());
        }

        for (byte i = 0; i < EepromPageCount * 2; i++)
        {
            var tmpPack = eepromContent.GetRange(i * 128, 128).ToArray();
            SerialCommunication.HalfPageEepromSend(i, tmpPack);
        }
    }

    /// <summary>
    /// Odczyt zawartości EEPROM
    /// </summary>
    /// <returns>Zawartość eeprom w listy bajtów</returns>
    public List<byte> EepromRead()
    {
        var result = new List<byte>();
        // Concatenates the halves in index order. The total length depends on how many bytes the
        // transport returns for each half.
        for (byte i = 0; i < EepromPageCount * 2; i++)
        {
            var tmpPack = SerialCommunication.HalfPageEepromRead(i);
            foreach (var x in tmpPack)
            {
                result.Add(x);
            }
        }

        return result;
    }

    /// <summary>
    /// Metoda wywoływana po wysłaniu do urządzenia wszystkich ustawień
    /// </summary>
    public void CalculateCrcMakeBackupCopy()
    {
        SerialCommunication.CalculateCrcMakeBackupCopy();
    }

    /// <summary>
    /// Protected pass-through for subclasses; range is handed to the transport unchanged.
    /// </summary>
    protected void GetValuesFromMemory(byte range, out double value1, out double value2)
    {
        SerialCommunication.GetValuesFromMemory(range, out value1, out value2);
    }

    protected void SetValuesToMemory(byte range, double value1, double value2)
    {
        SerialCommunication.SetValuesToMemory(range, value1, value2);
    }

    /// <summary>
    /// Securing consists only of ClearAll, which is virtual.
    /// </summary>
    public void SecureDevice()
    {
        ClearAll();
    }
}
