namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    using Telbetor.ComponentModel;
    using Telbetor.Devices.Loggers;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
    using Telbetor.IO.SerialCommunication;
    using Telbetor.IO.SerialCommunication.Advanced;
    using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
    using System.Threading;
    using Telbetor.SF;

    /// <summary>
    /// Represents a class that describes the serial port controller of the MRP201 measuring device.
    /// </summary>
    [ComponentDataStoragePlace("MRP201SerialController")]
    [ComponentDescription("CID_MRP201SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnOpen)]
    public class MRP201SerialController : MPI502SerialController<MRP201SerialPortCommunication, MRP201FrameBuilder>
    {
        #region Constants

        /// <summary>
        /// Status code of a successfully completed Ia/Ta/Tai measurement.
        /// </summary>
        private const byte MeasurementStatusSuccess = 3;

        /// <summary>
        /// Status code of an Ia/Ta/Tai measurement that was not completed due to protection.
        /// </summary>
        private const byte MeasurementStatusNotCompleteDueProtection = 2;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MRP201SerialController class.
        /// </summary>
        public MRP201SerialController()
            : base()
        {
            //Коэффициенты напряжения Uln
            DeviceParameterMemoryLocation.Add("SERIAL_NUMBER", 0x100);
            // Each name maps to a fixed memory address. The A and B coefficients of a pair sit 4
            // bytes apart, for example 0x180 and 0x184. Duplicate names make Add throw.
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LN_A", 0x180);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LN_B", 0x184);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LN_A", 0x370);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LN_B", 0x374);

            //Коэффициенты напряжения ULPE

            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LPE_A", 0x188);
            // The PRE_AC_500 pairs occupy consecutive 4-byte slots from 0x180 to 0x194. The
            // thumb-tack pair continues at 0x198.
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_LPE_B", 0x18C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LPE_A", 0x318);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_LPE_B", 0x31C);

            //Коэффициенты напряжения UNPE
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_NPE_A", 0x190);
            DeviceParameterMemoryLocation.Add("COEF_PRE_AC_500_U_NPE_B", 0x194);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_NPE_A", 0x320);
            DeviceParameterMemoryLocation.Add("COEF_RCD_U_NPE_B", 0x324);

            //Коэффициенты напряжения UAC тест штырем
            DeviceParameterMemoryLocation.Add("COEF_PREMEAS_U_AC_THUMB_TACK_A", 0x198);
            DeviceParameterMemoryLocation.Add("COEF_PREMEAS_U_AC_THUMB_TACK_B", 0x19C);

            //Коэффициенты тока срабатывания УЗО
            DeviceParameterMemoryLocation.Add("COEF_RCD_TA_A", 0x328);
            // The RCD coefficient block from 0x318 to 0x3BC is laid out in 4-byte steps. The U_LN
            // pair at 0x370/0x374 sits between the Re and generator entries.
            DeviceParameterMemoryLocation.Add("COEF_RCD_TA_B", 0x32C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_LEAK_RESIST_NO_DC", 0x358);
            DeviceParameterMemoryLocation.Add("COEF_RCD_LEAK_RESIST_NO_POS", 0x35C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_LEAK_RESIST_NO_NEG", 0x360);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R0", 0x364);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_IMAX_R1", 0x368);
            DeviceParameterMemoryLocation.Add("COEF_RCD_ARCOL_RESIST", 0x36C);

            //Коэффициенты R2 без постоянной составляющей
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_NO_DC_A", 0x380);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_NO_DC_B", 0x384);

            //Коэффициенты R2 c положительной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_DC_POS_A", 0x388);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_DC_POS_B", 0x38C);

            //Коэффициенты R2 c отрицательной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_DC_NEG_A", 0x390);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R0_DC_NEG_B", 0x394);

            //Коэффициенты R3 без постоянной составляющей
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_NO_DC_A", 0x398);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_NO_DC_B", 0x39C);

            //Коэффициенты R3 c положительной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_DC_POS_A", 0x3A0);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_DC_POS_B", 0x3A4);

            //Коэффициенты R3 c отрицательной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_DC_NEG_A", 0x3A8);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_DC_NEG_B", 0x3AC);

            //Коэффициенты R4 c положительной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_BIAS_DC_POS_A", 0x3B0);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_BIAS_DC_POS_B", 0x3B4);

            //Коэффициенты R4 c отрицательной полярностью
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_BIAS_DC_NEG_A", 0x3B8);
            DeviceParameterMemoryLocation.Add("COEF_RCD_GEN_R1_BIAS_DC_NEG_B", 0x3BC);

            // The Re range coefficient pairs run from 0x330 to 0x354, in steps of 4.
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_5000_A", 0x330);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_5000_B", 0x334);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_1660_A", 0x338);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_1660_B", 0x33C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_500_A", 0x340);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_500_B", 0x344);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_166_A", 0x348);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_166_B", 0x34C);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_100_A", 0x350);
            DeviceParameterMemoryLocation.Add("COEF_RCD_Re_100_B", 0x354);

            // Battery constants fill 0x150–0x164, accumulator constants fill 0x168–0x17C, and the
            // battery A/B pair sits just below at 0x148/0x14C.
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_EMPTY", 0x150);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_000", 0x154);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_025", 0x158);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_050", 0x15C);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_075", 0x160);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_CONST_100", 0x164);

            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_EMPTY", 0x168);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_000", 0x16C);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_025", 0x170);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_050", 0x174);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_075", 0x178);
            DeviceParameterMemoryLocation.Add("COEF_ACCU_CONST_100", 0x17C);

            DeviceParameterMemoryLocation.Add("COEF_BATTERY_A", 0x148);
            DeviceParameterMemoryLocation.Add("COEF_BATTERY_B", 0x14C);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Configure the serial port initial parameters
        /// </summary>
        /// <returns>
        /// true - if the set operation is successful
        /// </returns>
        public override bool ConfigureSerialPortInitialParameters()
        {
            // The current port properties are loaded first, so that only the fields below are
            // overridden.
            if (!SerialPort.ImportPortProperties())
                return false;

            // These are the port's own settings objects, changed in place and applied below.
            var deviceControlBlock = SerialPort.DeviceControlBlock;
            var communicationTimeouts = SerialPort.Timeouts;

            // BAUDRATE_9600
            deviceControlBlock.BaudRate = Baudrate.Bauds9600;

            // Parity: NONE;
            deviceControlBlock.Parity = Parity.NoParity;

            // Stopbits: ONE;
            deviceControlBlock.StopBits = StopBits.ONESTOPBIT;

            // Data bits
            deviceControlBlock.ByteSize = (byte)8;

            // The End Character (eof) 
            deviceControlBlock.EofCharacter = (byte)200;

            // Managing the sending data flow
            deviceControlBlock.RtsControl = RtsControl.Enabled;
            // RTS is held on and DTR off, with no hardware or XON/XOFF handshaking.
            deviceControlBlock.DtrControl = DtrControl.Disabled;
            deviceControlBlock.OutXCtsFlow = false;
            deviceControlBlock.OutXDsrFlow = false;

            // Data flow control
            deviceControlBlock.InX = false;
            deviceControlBlock.OutX = false;

            // These are standard serial timeouts in milliseconds. Reading n bytes may take up to
            // 20000 + 50·n ms, so 8 bytes allow 20400 ms. Writing 8 bytes allows 1000 + 10·8 =
            // 1080 ms.
            communicationTimeouts.ReadIntervalTimeout = 50; /* max time between read char */
            communicationTimeouts.ReadTotalTimeoutConstant = 20000; /* min time between read block*/
            communicationTimeouts.ReadTotalTimeoutMultiplier = 50;
            communicationTimeouts.WriteTotalTimeoutConstant = 1000;
            communicationTimeouts.WriteTotalTimeoutMultiplier = 10;

            // The block and timeouts must be applied before purging, so that no stale bytes remain
            // when the new settings take effect.
            SerialPort.SetDeviceControlBlock(deviceControlBlock);
            SerialPort.SetTimeouts(communicationTimeouts, SerialPort.Delays);
            SerialPort.Purge(true, true, true, true);

            // Failing to apply the settings throws here instead of returning false, unlike the
            // import failure above.
            if (!SerialPort.SetPortProperties())
                throw new InvalidPortSettingsException();

            return true;
        }

        /// <summary>
        /// Выполняет генерацию и измерение РЕ с последующим формированием сигнала RCD.
        /// </summary>
        /// <param name="signalType">Тип сигнала.</param>
        /// <param name="currentRange">Диапазон тока генератора RCD.</param>
        /// <param name="multiplierType">Множитель деленный на 2 = множитель полярности..</param>
        /// <param name="correction">Коррекция.</param>
        public void GenerateTestRcdCurrent(
            SignalType signalType,
            RcdCurrentRange currentRange,
            RCDMultiplier multiplierType,
            byte correction)
        {
            // The generation runs as a background procedure with an "operating" message shown; the
            // delegate's null return carries no result.
            BackgroundProcedureController.Run(
                new BackgroundProcedure(delegate
                {
                    SerialCommunication.GenerateTestRcdCurrent(signalType, currentRange, multiplierType, correction);
                    return null;
                }),
                Telbetor.Devices.Properties.Resources.M_Operating);
        }

        /// <summary>
        /// Выполняет измерение Ia,Ta,Tai.
        /// </summary>
        /// <param name="measType">Тип измерения Ia,Ta,Tai.</param>
        /// <param name="signalType">Тип сигнала.</param>
        /// <param name="currentRange">Диапазон тока генератора RCD.</param>
        /// <param name="multiplierType">Множитель деленный на 2 = множитель полярности.</param>
        /// <param name="sel">Тип УЗО.</param>
        /// <param name="resultIa">Измеренное значение Ia в Амперах.</param>
        /// <param name="statusIa">Код ошибок Ia.</param>
        /// <param name="statusTaTai">Код ошибок Ta, Tai.</param>
        /// <param name="resultTaTai">Измеренное значение Ta, или отключающего тока Tai.</param>
        public void MeasureTaIaTai(
            MeasTypeIaTaTai measType,
            SignalType signalType,
            RcdCurrentRange currentRange,
            RCDMultiplier multiplierType,
            RcdType sel,
            out float resultIa,
            out byte statusIa,
            out byte statusTaTai,
            out ushort resultTaTai)
        {
            // The outputs start as NaN or zero, so a throwing call never leaves them unassigned.
            resultIa = float.NaN;
            statusIa = 0;
            statusTaTai = 0;
            resultTaTai = 0;

            var resIa = float.NaN;
            byte stIa = 0;
            byte stTaTai = 0;
            ushort resTaTai = 0;

            // The call writes into locals first; the values are copied to the outputs only after
            // it returns.
            SerialCommunication.MeasIaTaTai(measType, signalType, currentRange, multiplierType, sel, out resIa, out stIa, out stTaTai, out resTaTai);

            resultIa = resIa;
            statusIa = stIa;
            statusTaTai = stTaTai;
            resultTaTai = resTaTai;
        }

        /// <summary>
        /// Measures the pre-voltage value on the selected channel.
        /// </summary>
        /// <param name="channel">Measurement channel.</param>
        /// <param name="urms">RMS voltage value in Volt.</param>
        /// <param name="uavg">Mean value of the voltage in Volt.</param>
        public void MeasurePreVoltage(Enums.PreVoltageChannel channel, out float urms, out float uavg)
        {
            SerialCommunication.MeasurePreVoltage(channel, out urms, out uavg);
        }

        /// <summary>
        /// Задать ток генератора RCD
        /// </summary>
        /// <param name="current">Ток генератора RCD.</param>
        public void GenerateCalibrationRCDCurrent(Enums.RCDGeneratorValues current)
        {
            SerialCommunication.GenerateCalibrationRCDCurrent(current);
        }

        /// <summary>
        /// This returns the decoded current, statuses and time of the calibration current check.
        /// </summary>
        public MeasurmentRcd CheckGenerateCalibrationRCDCurrent()
        {
            return SerialCommunication.CheckGenerateCalibrationRCDCurrent();
        }

        /// <summary>
        /// Measures the RCD Re into selected channel.
        /// </summary>
        /// <param name="channel">Measurement channel.</param>
        /// <returns>RCD Re value in Ohm.</returns>
        public float MeasureRCDRe(Enums.RCDReChannel channel)
        {
            return SerialCommunication.MeasureRcdRe(channel);
        }


        /// <summary>
        /// Performs Re measuring procedure.
        /// </summary>
        /// <param name="rcdReScaleCoeff">Re measure diapason.</param>
        /// <param name="rcdReWireLN">Wires for Re measure.</param>
        /// <param name="rcdReCompensationWireLN">Compensation wires for LN measure.</param>
        /// <param name="rcdReChannel">The parameter definies the channel for measurements.</param>
        /// <param name="re">Out parameter measured RE. </param>
        /// <param name="status">Out parameter measured status.</param>
        public void MeasureRCDRe(Enums.RcdReScaleCoeff rcdReScaleCoeff,
                                    Enums.RcdReWireLN rcdReWireLN,
                                    Enums.RcdReCompensationWireLN rcdReCompensationWireLN,
                                    Enums.RCDReChannel rcdReChannel,
                                    out float re, out byte status)
        {
                            
            // The Re starts as NaN and the status as 0 before the device call.
            float res = float.NaN;
            byte stat = 0;

            SerialCommunication.MeasureRcdRe(rcdReScaleCoeff, rcdReWireLN, rcdReCompensationWireLN, rcdReChannel, out res, out stat);

            re = res;
            status = stat;
        }

        /// <summary>
        /// Returns power supply voltage in Volts
        /// </summary>
        public float MeasureSupplyVoltage()
        {
           // The supply voltage is read with the low-battery measurement command.
           return SerialCommunication.MeasureLowBat();
        }


        /// <summary>
        /// Чтение/сброс счётчиков
        /// </summary>
        /// <param name="clearCounters">True - прочитать счётчики, False - очистить счётчики.</param>
        public void CountersReadReset(bool clearCounters, out int NrPwrUp, out int NrRCD,  out int MaxStack,  out int CurrSrcErr)
        {
            SerialCommunication.CountersReadReset(clearCounters, out NrPwrUp, out NrRCD, out MaxStack,  out CurrSrcErr);
        }

        /// <summary>
        /// Выполняет генерацию/ измерение Отключающего тока RCD, контроль защиты РЕ
        /// </summary>
        /// <param name="msDelayBeforeReadStatus">Задержка перед чтением статуса, в миллисекундах.</param>
        /// <param name="measureInterrupted">Измерение прервано контроллером питания</param>
        /// <param name="protectionTripped">Сработала защита RCD контроллером питания</param>
        public void RunSingleShotAndGetStatus(uint msDelayBeforeReadStatus, out bool measureInterrupted, out bool protectionTripped)
        {
            // The statuses start at 255, so they only equal a success or protection code once they
            // have actually been measured.
            float resultIa;
            byte statusIa = 255;
            byte statusTaTai = 255;
            ushort resultTaTai;

            //Режим измерения защиты PE
            float r4;
            // The PE status starts at 0xFF, so nothing counts as Success unless the measurement
            // sets it.
            byte status4 = 0xFF;

            // Both flags start as false; every early return sets measureInterrupted to true.
            measureInterrupted = false;
            protectionTripped = false;

            //Запуск измерения
            this.MeasureRCDRe(Enums.RcdReScaleCoeff.RcdReR4, Enums.RcdReWireLN.NOT_RCD_LINE_WIRE, Enums.RcdReCompensationWireLN.NoneCompensation, Enums.RCDReChannel.ReSrotect,
                out r4, out status4);

            // The PE protection check must pass before any current is generated. Otherwise the Ia
            // step is skipped entirely.
            if(status4 != (byte)StatusRcd.Success)
            {
                // Only the device-switched-off-due-to-protection code counts as a trip; any other
                // failure only interrupts.
                if(status4 == (byte)StatusRcd.DeviceSwitchedOffDueProtection)
                {
                    protectionTripped = true;
                }
                else
                {
                    protectionTripped = false;
                }

                //Режим измерения не прошел проверку
                statusIa = 0xFF;
                statusTaTai = 0xFF;
                measureInterrupted = true;
                return;
            }


            //Даём устройству время на выполнение проверки в режиме
            Thread.Sleep(500);

            // The Ia measurement uses a fixed setup: sine plus, 0.5 A range, multiplier 1 and a
            // normal RCD.
            this.MeasureTaIaTai(Communication.Eeprom.Families.MPI502.Enum.MeasTypeIaTaTai.Ia, SignalType.SinusPlus,
                RcdCurrentRange.Current05A, RCDMultiplier.Multiplier1, RcdType.Normal, out resultIa,
                out statusIa, out statusTaTai, out resultTaTai);

            //Даём устройству время на выполнение измерения
            Thread.Sleep(System.Convert.ToInt32(msDelayBeforeReadStatus));

            // Both statuses must equal 3 for success. A 2 in either one means protection tripped,
            // and any other value only interrupts.
            if(statusTaTai != MeasurementStatusSuccess || statusIa != MeasurementStatusSuccess)
            {
                if ((statusTaTai == MeasurementStatusNotCompleteDueProtection ||
                    statusIa == MeasurementStatusNotCompleteDueProtection))
                {
                    protectionTripped = true;
                }
                else
                {
                    protectionTripped = false;
                }
                
                //Генерация не прошла проверку, реле защиты сработало
                measureInterrupted = true;
                return;
            }
        }
        #endregion
    }
}
