/*
 * Drives one meter family over a serial link. It sets the port to 115200 baud, even parity and 8
 * data bits, and forwards generator, relay, measurement, calibration, fake-device and upgrade
 * commands almost unchanged to SerialCommunication. The device-name string read from the meter is
 * sliced at fixed character positions by TestOpenedController, ObtainDeviceDiscoveryParameters and
 * DeviceNameSubString. When SetEvent receives Start for an RCD measurement,
 * IsAllowedValueCurrentRcd must approve the flags before the event is sent. UpdateProcess runs the
 * firmware upgrade on its own thread and shares _updateInProgress with GetStatusInfo, so status
 * polls get an empty Status while the upgrade runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT10;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums;
using Telbetor.Devices.Communication.Types;
using Telbetor.Devices.Properties;
using Device = Telbetor.Devices.Device;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.RelayId;
using StateId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1.Enums.StateId;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPIMP1;

/// <summary>
/// Generic over the port-communication and frame-builder types so derived meters can plug in their
/// own framing; both need parameterless constructors because of the new() constraints.
/// </summary>
public abstract class MPIMP1SerialController<TSerialPortCommunication, TFrameBuilder> 
    : EepromDeviceSerialController<TSerialPortCommunication, TFrameBuilder>
    where TSerialPortCommunication : MPIMP1SerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MPIMP1FrameBuilder, new()
{
    /// <summary>
    /// Written only by the worker thread in UpdateProcess and read by GetStatusInfo, which may run
    /// on another thread.
    /// </summary>
    private bool _updateInProgress;

    /// <summary>
    /// The collection expression builds a new list on every access, so callers that change the
    /// returned list leave the next read untouched.
    /// </summary>
    public virtual List<string> MeterHwTypes => ["2307", "FAKE"];

    /// <summary>
    /// ToList gives each caller its own copy of the constant names; TestOpenedController matches
    /// the name read from the meter against these.
    /// </summary>
    public virtual List<string> MeterDeviceNames => MPIMP1Consts.EvseMeterDeviceNames.ToList();

    /// <summary>
    /// Used below as ReadTotalTimeoutConstant, so this meter shares its read timeout with the
    /// EVSE100 timeout constant.
    /// </summary>
    public uint ReadTotalTimeout => EVSE100CommunicationTimeouts.EVSE100MpiMp1CommunicationTimeout;


    /// <summary>
    /// Filled only by the polling loop in UpdateProcess, which copies the upgrade object's Progress
    /// while the worker thread is alive.
    /// </summary>
    public decimal UpdateProgress { get; private set; }

    /// <summary>
    /// Used as the name of the upgrade thread; virtual so derived meters can give their own name.
    /// </summary>
    public virtual String deviceNameSerialUpgrade() => "MPI-MP1_serial_upgrade";


    /// <summary>
    /// Returns false only when importing the current port properties fails; a failure to apply the
    /// new settings throws instead.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!SerialPort.ImportPortProperties())
            return false;

        // The block, timeouts and delays are read here, edited below and handed back through
        // SetDeviceControlBlock and SetTimeouts before SetPortProperties applies them.
        var dcBlock = SerialPort.DeviceControlBlock;
        var cTimeouts = SerialPort.Timeouts;
        var cDelays = SerialPort.Delays;

        dcBlock.BaudRate = Baudrate.Bauds115200;
        dcBlock.Parity = Parity.Even;
        dcBlock.StopBits = StopBits.OneStopBit;
        dcBlock.ByteSize = 8;
        dcBlock.EofCharacter = 200;
        // RTS, DTR, hardware handshake and XON/XOFF are all turned off, so the link uses no flow
        // control of any kind.
        dcBlock.RtsControl = RtsControl.Disable;
        dcBlock.DtrControl = DtrControl.Disable;
        dcBlock.OutXCtsFlow = false;
        dcBlock.OutXDsrFlow = false;
        dcBlock.InX = false;
        dcBlock.OutX = false;

        cTimeouts.ReadIntervalTimeout = 0;
        // The read timeout comes from the shared EVSE100 constant rather than a literal, unlike
        // the write timeouts set below.
        cTimeouts.ReadTotalTimeoutConstant = ReadTotalTimeout;
        cTimeouts.ReadTotalTimeoutMultiplier = 1;
        cTimeouts.WriteTotalTimeoutConstant = 500;
        cTimeouts.WriteTotalTimeoutMultiplier = 2;

        SerialPort.SetDeviceControlBlock(dcBlock);
        SerialPort.SetTimeouts(cTimeouts, cDelays);
        // Buffers are purged after the new settings are staged and before they are applied, so
        // bytes left over from earlier traffic are not read as replies.
        SerialPort.Purge(true, true, true, true);

        if (!SerialPort.SetPortProperties())
            throw new InvalidPortSettingsException();

        return true;
    }

    /// <summary>
    /// Validation runs only for Start with RcdIa, RcdTa or RcdRe measurements; every other event
    /// and measure type is forwarded unchecked.
    /// </summary>
    public virtual void SetEvent(Event eventPat, TestParameters testParameters)
    {
        if (eventPat == Event.Start)
        {
            if (testParameters.MeasureType == MeasureType.RcdIa ||
                testParameters.MeasureType == MeasureType.RcdTa ||
                testParameters.MeasureType == MeasureType.RcdRe)
            {
                // A rejected combination throws InvalidOperationException without a message, and
                // nothing reaches the device.
                if (!IsAllowedValueCurrentRcd(testParameters))
                    throw new InvalidOperationException();
            }
        }

        SerialCommunication.SetEvent(eventPat, testParameters);
    }
    
    /// <summary>
    /// Uses default TestParameters; the event is not Start, so SetEvent skips the RCD check.
    /// </summary>
    public void EnterCalibration() => SetEvent(Event.CalibrationMode, new TestParameters());

    public void EnterUserMode() => SetEvent(Event.ClearErrorsStateIdle, new TestParameters());

    public DebugStatus GetDebugStatus() => new DebugStatus(SerialCommunication.GetDebugStatus());

    public void SetRisoGenerator(RisoVoltage voltage) => SerialCommunication.SetRisoGenerator((byte)voltage);

    public void SetRxGenerator() => SerialCommunication.SetRxGenerator();

    public void SetRContGenerator() => SerialCommunication.SetRContGenerator();

    public void SetReGenerator(ReGeneratorSettings generatorSettings) => SerialCommunication.SetReGenerator(generatorSettings);

    public void SetRcdGenerator(float current, RcdShape rcdShape) =>
        SerialCommunication.SetRcdGenerator(current, rcdShape);

    public void SetLoopBigForNextCalibrationMeasure() => SerialCommunication.SetLoopBigForNextCalibrationMeasure();

    public IntMeasureResults GetIntResults() => SerialCommunication.GetIntResults();

    public void SetDacGenerator(ushort dacValue) => SerialCommunication.SetDacGenerator(dacValue);

    public void ResetAllGenerators() => SerialCommunication.ResetAllGenerators();

    public void SetRelay(RelayId relayId, bool state) => SerialCommunication.SetRelay((byte)relayId, state);

    public bool CheckRelay(RelayId relayId) => SerialCommunication.CheckRelay((byte)relayId);

    public void SetState(StateId stateId, bool state) => SerialCommunication.SetState((byte)stateId, state);

    public bool CheckState(StateId stateId) => SerialCommunication.CheckState((byte)stateId);

    public void ClearAll() => SerialCommunication.ClearAll();

    public float VoltageNoScaleMeasure(Ranges channel) => SerialCommunication.VoltageNoScaleMeasure((byte)channel);

    public float CheckMeasure(Ranges channel) => SerialCommunication.CheckMeasure((byte)channel);

    public RmsAvgResult CheckMeasureRmsAvg(Ranges range) => SerialCommunication.CheckMeasureRmsAvg((byte)range);

    public RmsAvgResult MeasureNoScaleRmsAvg(Ranges range) => SerialCommunication.MeasureNoScaleRmsAvg((byte)range);

    public void UpgradeEraseMemoryEnterCalibrationMode() => SerialCommunication.UpgradeEraseMemoryEnterCalibrationMode();

    public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage) => SerialCommunication.UpgradeSendPage(pageNumber, quarterPage);

    public void UpgradeSendCrcAndComplete(ushort crc) => SerialCommunication.UpgradeSendCrcAndComplete(crc);

    /// <summary>
    /// Passes the name from ObtainDeviceName to PAT86Upgrade.CheckBootloaderMode, the same test
    /// that discovery uses to choose the serial number.
    /// </summary>
    public bool CheckBootloaderMode() => PAT86Upgrade.CheckBootloaderMode(ObtainDeviceName());

    public CalibrationDateContainer GetCalibrationDateTime() => SerialCommunication.GetCalibrationTime();

    public DateTime GetNextCalibrationDateTime() => SerialCommunication.GetNextCalibrationTime();

    public void SetNextCalibrationDateTime(DateTime nextCalibrationTime) => SerialCommunication.SetNextCalibrationTime(nextCalibrationTime);

    public DateTime GetLastCalibrationDateTime() => SerialCommunication.GetLastCalibrationTime();

    public void SetLastCalibrationDateTime(DateTime lastCalibrationTime) => SerialCommunication.SetLastCalibrationTime(lastCalibrationTime);

    /// <summary>
    /// Forwards to the same SetAddressMac call as SetAddressMac further down.
    /// </summary>
    public void SetMacAddress(MacAddressInterfaceEnum typeInterface, string macAddress) => SerialCommunication.SetAddressMac(typeInterface, macAddress);

    /// <summary>
    /// The enum value, cast to ushort, is the address given to ReadSingle; WriteCoefficient uses
    /// the same mapping for WriteSingle.
    /// </summary>
    public float ReadCoefficient(Coefficients coeff) => ReadSingle((ushort)coeff);

    public void WriteCoefficient(Coefficients coeff, float value) => WriteSingle((ushort)coeff, value);

    /// <summary>
    /// RcdReCalibration and RcdReScale send the same RcdRe command and differ only in the boolean:
    /// false here, true for scale.
    /// </summary>
    public float RcdReCalibration(RcdReRange rcdReRange) => SerialCommunication.RcdRe(rcdReRange, false);

    public float RcdReScale(RcdReRange rcdReRange) => SerialCommunication.RcdRe(rcdReRange, true);

    public void ResetDiagnosticTimers() => SerialCommunication.ResetDiagnosticTimers();

    public void ResetAllSetup() => SerialCommunication.ResetAllSetup();

    public void ResetSetupSettings() => SerialCommunication.ResetSetupSettings();

    public string ObtainDeviceType() => SerialCommunication.ObtainDeviceType();

    public void SetAddressMac(MacAddressInterfaceEnum typeInterface, string macAddress) => SerialCommunication.SetAddressMac(typeInterface, macAddress);

    public string GetAddressMac(MacAddressInterfaceEnum typeInterface) => SerialCommunication.GetAddressMac(typeInterface);

    public void ClearMemory() => SerialCommunication.ClearMemory();

    /// <summary>
    /// While an upgrade runs, no command goes to the port and a Status built from two nulls is
    /// returned.
    /// </summary>
    public Status GetStatusInfo()
    {
        if (_updateInProgress)
            return new Status(null, null);

        return new Status(SerialCommunication.GetStatusInfo(), MeterTypeDeciPat.MPIMP1);
    }

    public SetupContainerBase GetSetup() => SerialCommunication.GetSetup();

    /// <summary>
    /// Runs a discovery exchange before reading the test packets, then wraps each packet in a
    /// TestParameters in the order received.
    /// </summary>
    public virtual List<TestParameters> GetAllTestParameters()
    {
        ObtainDeviceDiscoveryParameters();
        var packetsTestParams = SerialCommunication.GetAllTestParameters();
        var results = new List<TestParameters>();
        packetsTestParams.ForEach(test => results.Add(new TestParameters(test)));
        return results;
    }

    /// <summary>
    /// Get para testa checagem, ele atualiza a porta se ela estiver fechado, com 3 tentativas.
    /// </summary>
    public List<TestParameters> GetCheckingTestParameters()
    {
        // If the port check fails, the port is restarted up to three times. The counter goes up
        // before each RestartPort, so exceptions on attempts 1 and 2 are swallowed and one on
        // attempt 3 is rethrown. The loop also stops as soon as the check passes. After three
        // restarts that throw nothing but never pass the check, execution still falls through to
        // the read below.
        if (((IControllerTestability)Device.Controller).TestOpenedController().TestResult == false)
        {
            int i = 0;
            do
            {
                try
                {
                    i++;
                    SerialPort.RestartPort();
                }
                catch (Exception)
                {
                    if (i >= 3)
                        throw;
                }
            } while (((IControllerTestability)Device.Controller).TestOpenedController().TestResult == false && i < 3);
        }

        // Unlike GetAllTestParameters, no discovery exchange is made before reading.
        var packetsTestParams = SerialCommunication.GetAllTestParameters();
        var results = new List<TestParameters>();
        packetsTestParams.ForEach(test => results.Add(new TestParameters(test)));
        return results;
    }

    /// <summary>
    /// Any exception in the name check, such as Substring on a name shorter than 17 characters, is
    /// caught and becomes a false result with the exception message.
    /// </summary>
    public override ControllerTestResult TestOpenedController()
    {
        var result = new ControllerTestResult();

        try
        {
            var deviceName = SerialCommunication.ObtainDeviceName();
            // Characters 10 to 16 hold the model part of the name. Dashes are removed from both
            // sides before comparing, so a listed name "AB-CD" becomes "ABCD" and matches a slice
            // such as "xABCDyz".
            var deviceNameString = deviceName.Substring(10, 7);
            // Count() == 0 means no listed meter name occurs in the slice, and the reply is
            // treated as coming from a wrong device.
            if (MeterDeviceNames.Where(device => deviceNameString.Replace("-", "").Contains(device.Replace("-", ""))).Count() == 0)
                throw new AnswerIncorrectException(Device);

            result.TestResult = true;
            result.TestMessage = string.Format(CultureInfo.InvariantCulture, "{0} {1}", Resources.M_ConnectionSetWith,
                DeviceNameSubString(deviceName));
        }
        catch (Exception ex)
        {
            result.TestMessage = ex.Message;
            result.TestResult = false;
        }

        //Adicionado a porta a ser usada na serie da porta como ocupada ou não.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, result.TestResult);

        return result;
    }

    /// <summary>
    /// The name read from the meter is split by position: 0–5 serial number, 6 and 7–8 software
    /// version, 9 tag byte, 10–16 model, 17–20 hardware version. A name that is too short throws in
    /// Substring and becomes OperationResult false with the message.
    /// </summary>
    public override DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
    {
        var result = new DeviceDiscoveryResult();
        try
        {
            var deviceName = SerialCommunication.ObtainDeviceName();

            result.DeviceName = DeviceNameSubString(deviceName);
            // In bootloader mode the serial number is replaced by ElvaLixConsts.Update instead of
            // the first six characters.
            result.SerialNumber = PAT86Upgrade.CheckBootloaderMode(deviceName) ? ElvaLixConsts.Update : deviceName.Substring(0, 6);
            // For example, characters 6–8 "123" give software version "1.23".
            result.SoftwareVersion = deviceName[6] + "." + deviceName.Substring(7, 2);
            // The character at index 9 is cast to byte, keeping its low eight bits, and passed to
            // the tag-version helper.
            result.SoftwareTagVersion = SoftwareTagVersionHelper.SoftwareTagVersion((byte)deviceName[9]);
            result.HardwareVersion = deviceName.Substring(17, 4);
            result.OperationResult = true;
        }
        catch (Exception ex)
        {
            result.OperationResult = false;
            result.ErrorMessage = ex.Message;
        }

        return result;
    }

    public void UpdateProcess(string artifactsPath)
    {
        // ExceptionDispatchInfo keeps the worker's exception with its original stack trace, so it
        // can be rethrown on the calling thread after the join loop.
        ExceptionDispatchInfo exception = null;
        PAT86Upgrade upgrade = null;

        // Unique thread for serial communications
        Thread process = new Thread(() =>
        {
            try
            {
                // Set inside the worker thread, so GetStatusInfo stops talking to the port from
                // here until the finally block.
                _updateInProgress = true;
                // Failed attempts are retried; once the counter reaches 5 the failure is rethrown.
                int i = 0;
                // The counter is checked before it is increased. Failures with i = 0 to 4 are
                // swallowed, and the failure with i = 5 is rethrown, so the upgrade is tried at
                // most six times.
                while (true)
                {
                    try
                    {
                        // A 500 ms pause comes before every attempt, including the first.
                        Thread.Sleep(500);

                        // A new PAT86Upgrade is created for each attempt, so progress starts again
                        // from the new object after a retry.
                        upgrade = new PAT86Upgrade(Device as IUpgrade);
                        upgrade.UpgradeFinalFirmware(artifactsPath);
                        break;
                    }
                    catch (Exception)
                    {
                        if (i >= 5)
                            throw;
                    }
                    i++;
                }
            }
            catch (Exception ex)
            {
                exception = ExceptionDispatchInfo.Capture(ex);
            }
            finally
            {
                // Cleared in finally, so status polling resumes after success and after the final
                // failure alike.
                _updateInProgress = false;
            }
        });
        process.Name = deviceNameSerialUpgrade();
        process.Start();
        // Waiting for unique thread
        while (process.IsAlive)
        {
            Thread.Sleep(1);
            if (upgrade != null)
                UpdateProgress = upgrade.Progress;
        }

        // Rethrow exception in the main thread if it had ocorred
        if (exception != null)
            exception.Throw();
    }
    
    /// <summary>
    /// Read and write both pass the measurement type as a plain int to SerialCommunication.
    /// </summary>
    public float FakeMeasurementRead(int measurementType) => SerialCommunication.FakeMeasurementRead(measurementType);

    public void FakeMeasurementWrite(int measurementType, float measValue) => SerialCommunication.FakeMeasurementWrite(measurementType, measValue);

    /// <summary>
    /// All eight values are forwarded unchanged in the same order.
    /// </summary>
    public void WriteErrorsToFakeDevice(ushort programError, ushort systemErrors, ushort chargingErrors,
        ushort chargingFlags, uint resultsFlags, ushort statusFlags, ushort batteryState, ushort warnings) =>
        SerialCommunication.WriteErrorsToFakeDevice(programError, systemErrors, chargingErrors,
            chargingFlags, resultsFlags, statusFlags, batteryState, warnings);

    /// <summary>
    /// Takes characters 10–12, inserts "E-", then adds characters 13–15. For example, if characters
    /// 10–15 are "ABCDEF", the result is "ABCE-DEF". Names shorter than 16 characters throw.
    /// </summary>
    public virtual string DeviceNameSubString(string deviceName) => deviceName.Substring(10, 3) + "E-" + deviceName.Substring(13, 3);

    /// <summary>
    /// Rejects flag sets that have none of the listed current or norm flags, and any set that holds
    /// a WithOffset bias flag or Rcd1000mA_V2. Further rules depend on MeasureType, and the first
    /// failing rule returns false.
    /// </summary>
    public virtual bool IsAllowedValueCurrentRcd(TestParameters testParameter)
    {
        if ((testParameter.FlagsType &
            (ulong)(
                MeasureFlagsType.Rcd10mA_V2 |
                MeasureFlagsType.Rcd15mA_V2 |
                MeasureFlagsType.Rcd30mA_V2 |
                MeasureFlagsType.Rcd100mA_V2 |
                MeasureFlagsType.Rcd300mA_V2 |
                MeasureFlagsType.Rcd500mA_V2 |
                MeasureFlagsType.NormEv62955_V2 |
                MeasureFlagsType.NormEv62752_V2)) == 0)
            return false;

        if ((testParameter.FlagsType &
            (ulong)(
                MeasureFlagsType.RcdWaveBiasPlusWithOffset_V2 |
                MeasureFlagsType.RcdWaveBiasMinusWithOffset_V2 |
                MeasureFlagsType.Rcd1000mA_V2)) > 0)
            return false;

        // RcdTa rules: norm flags need a DC flag; 500 mA with bias or DC plus RcdTAMul1_V2 is
        // refused; 300 or 500 mA with Mul2 or Mul5 is refused; bias or DC with Mul5 and 100 mA is
        // refused; Mul10, Mul33 and Mul50 need a norm flag; NormEv62955_V2 needs Mul1, Mul10 or
        // Mul33; NormEv62752_V2 needs Mul1, Mul10 or Mul50.
        if (testParameter.MeasureType == MeasureType.RcdTa)
        {
            if ((testParameter.FlagsType  &
                (ulong)(
                MeasureFlagsType.NormEv62955_V2 |
                MeasureFlagsType.NormEv62752_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdDcPlus_V2 |
                MeasureFlagsType.RcdDcMinus_V2)) == 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.Rcd500mA_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdWaveBiasPlus_V2 |
                MeasureFlagsType.RcdWaveBiasMinus_V2 |
                MeasureFlagsType.RcdDcPlus_V2 |
                MeasureFlagsType.RcdDcMinus_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul1_V2)) > 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.Rcd300mA_V2 |
                MeasureFlagsType.Rcd500mA_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul2_V2 |
                MeasureFlagsType.RcdTAMul5_V2)) > 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdWaveBiasPlus_V2 |
                MeasureFlagsType.RcdWaveBiasMinus_V2 |
                MeasureFlagsType.RcdDcPlus_V2 |
                MeasureFlagsType.RcdDcMinus_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul5_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.Rcd100mA_V2)) > 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul10_V2 |
                MeasureFlagsType.RcdTAMul33_V2 |
                MeasureFlagsType.RcdTAMul50_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.NormEv62955_V2 |
                MeasureFlagsType.NormEv62752_V2)) == 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul1_V2 |
                MeasureFlagsType.RcdTAMul10_V2 |
                MeasureFlagsType.RcdTAMul33_V2)) == 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.NormEv62955_V2)) > 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdTAMul1_V2 |
                MeasureFlagsType.RcdTAMul10_V2 |
                MeasureFlagsType.RcdTAMul50_V2)) == 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.NormEv62752_V2)) > 0)
                return false;
        }
        else if (testParameter.MeasureType == MeasureType.RcdIa)
        {
            // RcdIa rules: norm flags need a DC flag; 500 mA with a bias flag is refused; 300 or
            // 500 mA with a DC flag is refused.
            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.NormEv62955_V2 |
                MeasureFlagsType.NormEv62752_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdDcPlus_V2 |
                MeasureFlagsType.RcdDcMinus_V2)) == 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.Rcd500mA_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdWaveBiasPlus_V2 |
                MeasureFlagsType.RcdWaveBiasMinus_V2)) > 0)
                return false;

            if ((testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.Rcd300mA_V2 |
                MeasureFlagsType.Rcd500mA_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(
                MeasureFlagsType.RcdDcPlus_V2 |
                MeasureFlagsType.RcdDcMinus_V2)) > 0)
                return false;
        }
        else if (testParameter.MeasureType == MeasureType.RcdRe)
        {
            // RcdRe: RcdUl12_5V_V2 is accepted only together with RcdSelective_V2.
            if ((testParameter.FlagsType &
                (ulong)(MeasureFlagsType.RcdUl12_5V_V2)) > 0 &&
                (testParameter.FlagsType &
                (ulong)(MeasureFlagsType.RcdSelective_V2)) == 0)
                return false;
        }
        // Reached when no rule applies, which includes any measure type other than the three RCD
        // types once the two general checks pass.
        return true;
    }

    /// <summary>
    /// The voltage is passed as an untyped object without any checking here.
    /// </summary>
    public void SetsSpdGenerator(object voltage) => SerialCommunication.SetsSpdGenerator(voltage);

    /// <summary>
    /// Returns whatever adapter map SerialCommunication builds, keyed by AdapterCode.
    /// </summary>
    public Dictionary<AdapterCode, AdapterStates> GetAdapters() => SerialCommunication.GetAdapters();
}
