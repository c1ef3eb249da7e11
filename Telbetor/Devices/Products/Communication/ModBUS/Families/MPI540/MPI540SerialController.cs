/*
 * Drives the meter over ModBUS at slave address 100 by writing a register-map ID, then the
 * parameter registers, then a function code that starts the operation. The Z and Pre/ZRCD
 * preparations run as background procedures. The DC and clamp preparations block the caller with
 * fixed sleeps and end by writing function code 888. Results are read back from registers. The
 * Pre/ZRCD variant is chosen by the firmware version reported by device discovery. The connection
 * test opens the port, matches the reported device name against the configured one, closes the
 * port and records whether the port is busy.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;
using Telbetor.Devices.Products.Major.MPI.MPI540;
using Telbetor.IO.SerialCommunication;
using Telbetor.IO.SerialCommunication.Advanced;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

/// <summary>
/// Supportive class for communication with device <see cref="IDeviceMPI540"/>
/// </summary>
public class MPI540SerialController<TSerialPortCommunication, TFrameBuilder>
                : MPI530SerialController<TSerialPortCommunication, TFrameBuilder>
                where TFrameBuilder : ModBUSDeviceFrameBuilder, new()
                where TSerialPortCommunication : MPI530SerialPortCommunication<TFrameBuilder>, new()
{
    /// <summary>
    /// This address is also used when the connection test reads the device name.
    /// </summary>
    protected override byte SlaveAddress => 100; // device number

    /// <summary>
    /// prepares the controller to measure Z: RE, ZLPE, RPE
    /// </summary>
    public void PrepareMeasureZ
    (
        UInt16 functionCode,
        Double nominalVoltage,
        Double measuredVoltage,
        Double rpeRange,
        Boolean rpeOnly,
        Boolean plugFlip,
        Boolean zlpeRcdFastFilter,
        Boolean waitForFinish,
        Byte netFrequency
    )
    {
        // The whole sequence is one background procedure: map ID 1001 first, then the parameters,
        // and the function code last.
        BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
                        {
                            WriteRegister(MPI530Registers.FunctionRegisterMapID, 1001);
                            WriteRegisterDouble(MPI530Registers.PreVoltage, 0);
                            WriteRegisterDouble(MPI530Registers.Stage, 1.2);
                            WriteRegisterDouble(MPI530Registers.ReGeneratorFrequency, nominalVoltage);
                            WriteRegisterDouble(MPI530Registers.ReGeneratorVoltage, measuredVoltage);
                            WriteRegisterDouble(MPI530Registers.ReCurrentModifier, rpeRange);
                            WriteRegister(MPI530Registers.ReDistance, 1);
                            WriteRegister(MPI530Registers.RpeOnly, (UInt16) (rpeOnly ? 1 : 0));
                            WriteRegister(MPI530Registers.PlugFlip, (UInt16) (plugFlip ? 1 : 0));
                            WriteRegister(MPI530Registers.MeasureModeZ, 0);
                            WriteRegister(MPI530Registers.ReIntegrationPeriodsRe, 0);
                            WriteRegister(MPI530Registers.ReIntegrationPeriodsRsRh, 0);
                            WriteRegister(MPI530Registers.ReIntegrationVoltageGain, 0);
                            WriteRegister(MPI530Registers.ReElectrodeMeasureMode, (UInt16) (zlpeRcdFastFilter ? 1 : 0));
                            WriteRegister(MPI530Registers.ReGeneratorActivity, netFrequency);
                            WriteRegister(MPI530Registers.FunctionCode, functionCode);
                            if (waitForFinish)
                            {
                                // Function code 0x102 adds a fixed 10-second delay before polling
                                // starts. Every other code starts polling at once.
                                if (functionCode == 0x102) // если rpe только, то надо еще обождать
                                    Thread.Sleep(10000);
                                // Polls up to 50 times. Any exception from
                                // WaitingForEndOfOperation is swallowed and the loop retries after
                                // 50 ms. The sleeps therefore add at most about 2.5 s, on top of
                                // each wait attempt, before NoResponseException is thrown.
                                for (int i = 0; i < 50; ++i)
                                {
                                    try
                                    {
                                        WaitingForEndOfOperation();
                                        // Returning null ends the procedure as soon as one wait
                                        // succeeds.
                                        return null;
                                    }
                                    catch (Exception)
                                    {

                                    }

                                    Thread.Sleep(50);
                                }
                                throw new NoResponseException((Device) Device);
                            }
                            // When waitForFinish is false, the procedure returns right after the
                            // function code is written, without checking completion.
                            return null;
                        }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
    }

    #region ТИПЫ ИЗМЕРЕНИЙ: ПРИЖИМНЫЕ КЛЕМЫ ТИПА C3

    /// <summary>
    /// Подготовить измеритель для измерения напряжения через прижимные клемы типа С3
    /// </summary>
    public void PrepareMeasureClampsC3()
    {
        // Unsigned and double values are kept in separate dictionaries so that each set goes
        // through its own WriteRegisters overload. The unsigned set is written first.
        Dictionary<MPI530Registers, UInt16> ushortRegistersToWrite = new Dictionary<MPI530Registers, UInt16>
        {
            {MPI530Registers.FunctionRegisterMapID, 1010},
            {MPI530Registers.ReGeneratorFrequency, 2} //50 Гц
        };

        Dictionary<MPI530Registers, Double> doubleRegistersToWrite = new Dictionary<MPI530Registers, Double>
        {
            {MPI530Registers.PreVoltage, 500},
            {MPI530Registers.Stage, 0}
        };

        WriteRegisters(ushortRegistersToWrite);
        WriteRegisters(doubleRegistersToWrite);

        // Waits 100 ms after setup, starts function 2, holds it for 2 s, then writes 888. The
        // caller is blocked for about 2.1 s plus register traffic.
        Thread.Sleep(100);

        WriteRegister(MPI530Registers.FunctionCode, 2);

        Thread.Sleep(2000);

        WriteRegister(MPI530Registers.FunctionCode, 888);
    }

    /// <summary>
    /// Получить результат измерения напряжения через прижимные клемы типа С3
    /// </summary>
    /// <returns>Результат изменений: значения напряжения, сопротивления, коэффициента целостности</returns>
    public PowerValuesContainer GetMeasureClampsC3()
    {
        // Only Irms is filled, narrowed to Single from the register named ReVoltageBit. All other
        // members keep their defaults.
        return new PowerValuesContainer()
        {
            Irms = (Single) ReadRegisterDouble(MPI530Registers.ReVoltageBit)
        };
    }
    #endregion

    /// <summary>
    /// Returns false only when the current port properties cannot be imported. If the new settings
    /// cannot be applied, it throws InvalidPortSettingsException instead.
    /// </summary>
    public override bool ConfigureSerialPortInitialParameters()
    {
        if (!SerialPort.ImportPortProperties())
            return false;

        DeviceControlBlock config = SerialPort.DeviceControlBlock;
        CommunicationTimeouts timeouts = SerialPort.Timeouts;

        // Fixed frame: 115200 baud, even parity, one stop bit, 8 data bits, and no CTS, DSR or
        // XON/XOFF flow control.
        config.BaudRate = Baudrate.Bauds115200;
        config.Parity = Parity.EvenParity;
        config.StopBits = StopBits.ONESTOPBIT;
        config.ByteSize = 8;
        config.EofCharacter = 200;
        config.OutXCtsFlow = false;
        config.OutXDsrFlow = false;
        config.InX = false;
        config.OutX = false;
        // Both multipliers are zero, so the read and write limits come only from the 1000 ms
        // constants, whatever the byte count.
        timeouts.ReadIntervalTimeout = 0;
        timeouts.ReadTotalTimeoutConstant = 1000;
        timeouts.ReadTotalTimeoutMultiplier = 0;
        timeouts.WriteTotalTimeoutConstant = 1000;
        timeouts.WriteTotalTimeoutMultiplier = 0;

        SerialPort.SetDeviceControlBlock(config);
        SerialPort.SetTimeouts(timeouts, SerialPort.Delays);
        // All buffers are purged after the control block and timeouts are set, and before
        // SetPortProperties applies them.
        SerialPort.Purge(true, true, true, true);

        if (!SerialPort.SetPortProperties())
        {
            throw new InvalidPortSettingsException();
        }

        return true;
    }

    /// <summary>
    /// Подготовить измеритель для измерения Pre/ZRCD для приборов MPI540
    /// </summary>
    public void PrepareMeasurePreZRCD_MPI540
    (
        MeasureModePreZRCD measureMode,
        MeasureTypePreZRCD measureType,
        MainsType mainsType)
    {
        //33979 ZRCD-400. Бесшовный переход при использовании softkey и EVSE

        DeviceDiscoveryResult ddp = ObtainDeviceDiscoveryParameters();
        // The firmware version from discovery selects the protocol. The enum values are passed on
        // as their UInt16 codes.
        if (!DeviceMPI540Info.IsCommunicationProtocolEVSEVersion(ddp.SoftwareVersion))
        {
            PrepareMeasurePreZRCD((UInt16) measureMode, (UInt16) measureType, (UInt16) mainsType);
        }
        else
        {
            PrepareMeasurePreZRCD_SoftWithEVSE((UInt16) measureMode, (UInt16) measureType, (UInt16) mainsType);
        }
    }

    /// <summary>
    /// Подготовить измеритель для измерения Pre/ZRCD для приборов MPI540 (встроенное ПО начиная с версии 2.05.04)
    /// </summary>
    public void PrepareMeasurePreZRCD_SoftWithEVSE(UInt16 measureMode, UInt16 measureType, UInt16 mainsType)
    {
        // Uses map ID 1005 and function code 1, then waits once for the operation to end. Unlike
        // PrepareMeasureZ, it does not retry, and a failing wait is not caught here.
        BackgroundProcedureController.Run(new ComponentModel.BackgroundProcedure(() =>
                        {
                            WriteRegister(MPI530Registers.FunctionRegisterMapID, 1005); //RegisterMap_Code

                            WriteRegister(MPI530Registers.Stage, measureMode); //MeasurementMode: 1-Pre, 2-ZRCD (Vsens/Itest)
                            WriteRegister(MPI530Registers.ClampsType, measureType); //MeasurementType: 0-circuit, 1-line, 2-line with 4mm sensor
                            // The mains type and then the generator frequency (0) are written
                            // before the function code is sent.
                            WriteRegister(MPI530Registers.AdditionalIntegrationPeriod, mainsType); //MainsType: 0-230V, 1-400V, 2-Load, 3-AC Load (start time); for AC Load: 4-start time, 5-45mA; 6-150mA; 7-auto
                            WriteRegister(MPI530Registers.ReGeneratorFrequency, 0); //GeneratorFrequency: 0-Curr industry frequency, 1-50Hz, 2-60Hz

                            WriteRegister(MPI530Registers.FunctionCode, 1); //Generator_Code

                            // Runs after the function code, so the procedure only returns once the
                            // device reports the end of the operation.
                            WaitingForEndOfOperation();
                            return null;
                        }), Telbetor.Devices.Properties.Resources.M_Operating + " : " + Device.GetControllerName(GetType()));
    }

    /// <summary>
    /// Test controller connection to the device. Обнаружение соединения с устройством.
    /// </summary>
    /// <returns>Result of communication</returns>
    public override ControllerTestResult TestClosedController()
    {
        ControllerTestResult actionResult = new ControllerTestResult();

        try
        {
            String deviceName = Device.Name;

            // Hyphens are removed from the configured name so that, for example, "MPI-540" is
            // compared as "MPI540".
            if (deviceName.Contains("-"))
                deviceName = deviceName.Replace("-", String.Empty);

            SerialPort.PortName = ControllerSettings.PortName;
            actionResult.TestResult = InitializeSerialPort();

            if (actionResult.TestResult)
            {
                // An empty name, which the communication class returns for a missing reply or one
                // of the wrong length, fails the test.
                String connectedDeviceName = SerialCommunication.ObtainDeviceName(SlaveAddress);

                if (connectedDeviceName.Length > 0)
                {
                    String processedConnectedDeviceName = connectedDeviceName;
                    // Only a name that contains a hyphen is upper-cased and stripped of hyphens
                    // and "PV". For example, "MPI-540-PV" becomes "MPI540". A name without a
                    // hyphen is only upper-cased at the comparison.
                    if (connectedDeviceName.Contains("-"))
                        processedConnectedDeviceName = processedConnectedDeviceName.ToUpper().Replace("-", string.Empty)
                                                                                   .Replace("PV", string.Empty);

                    // This is a substring match, so "MPI540PV" also matches a configured "MPI540".
                    if (processedConnectedDeviceName.ToUpper().Contains(deviceName))
                        actionResult.TestMessage = $"{Devices.Properties.Resources.M_ConnectionSetWith} {connectedDeviceName}";
                    else
                        actionResult.TestResult = false;
                }
                else
                    actionResult.TestResult = false;
            }
        }
        catch (Exception ex) when (ex is CannotOpenSerialPortException || ex is InvalidPortSettingsException || ex is PortClosedException
                                                                       || ex is AnswerIncorrectException || ex is NoResponseException
                                                                       || ex is PortOperationException || ex is ArgumentNullException
                                                                       || ex is TimeoutException)
        {
            actionResult.TestMessage = ex.Message;
            actionResult.TestResult = false;
        }

        // After a normal run or a caught exception, the port is closed so the test does not leave
        // it open.
        if (SerialPort.IsOpen)
        {
            SerialPort.Close();
        }

        // Records the port against the device name together with the test result.
        SerialPort.SetBusyPortName(Device.Name, SerialPort.PortName, actionResult.TestResult);

        return actionResult;
    }

    #region ТИПЫ ИЗМЕРЕНИЙ: ПОСТОЯННЫЙ ТОК

    /// <summary>
    /// Подготовка к измерению постоянным током
    /// </summary>
    public void PrepareCurrentDCMeasurement()
    {
        // Uses map ID 1015 and starts function 513. After a 2-second hold it writes 888, the same
        // pattern as the C3 clamp preparation.
        WriteRegister(MPI530Registers.FunctionRegisterMapID, 1015);
        WriteRegister(MPI530Registers.PreVoltage, 0);
        WriteRegister(MPI530Registers.FunctionCode, 513);

        Thread.Sleep(2000);
        WriteRegister(MPI530Registers.FunctionCode, 888);
    }


    /// <summary>
    /// Получение результата измерения прижимными клемами постоянным током
    /// </summary>
    /// <returns>Measured DC current</returns>
    public Double GetMeasureCurrentDCClamps()
    {
        // The DC clamp current is read from the register named RcontRReversed.
        return ReadRegisterDouble(MPI530Registers.RcontRReversed);
    }

    /// <summary>
    /// Получение измеренного дополнительным прибором напряжения постоянного тока
    /// </summary>
    /// <returns>Measured DC voltage</returns>
    public Double GetMeasureVoltageDC()
    {
        return ReadRegisterDouble(MPI530Registers.ReVoltageBit);
    }

    #endregion

    #region PVM1

    /// <summary>
    /// Определить наличие PVM1
    /// </summary>
    public Boolean CheckPVM1Connected()
    {
        // Reads a single register. A null reply means the accessory is treated as absent.
        Byte[] pvm = ReadRegisters(MPI530Registers.ControlAccessoryID, 1);
        if (pvm == null)
        {
            return false;
        }

        // Byte 1 is the low byte of the register in ModBUS big-endian order. An accessory ID of 10
        // counts as the PVM1 being present.
        return pvm[1] == 10;
    }

    #endregion
}
