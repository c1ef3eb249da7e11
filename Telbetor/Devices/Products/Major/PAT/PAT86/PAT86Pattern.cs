/*
 * Exposes a PAT-86 protocol measuring device to the rest of the program through many small
 * interfaces, mostly by forwarding each call unchanged to the inherited Realizer object. The code
 * it adds itself covers four areas: mode switching, where calibration or user mode is entered by
 * sending an event and the mode is checked from the status; calibration setup, where the converter
 * tables turn a CalibrationSetting into relays, measurement ranges, coefficient names or generator
 * commands; a current limit for Rpe measurement; and fixed upgrade parameters read from
 * Pat86UpgradeConsts. The converters are built once in the constructor and then only read by the
 * calibration methods. The usual calibration order is SetCalibrationSetting first, which clears
 * the device and sets up the relays, and then the Measure or SetGenerator calls for the same
 * setting.
 */
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.Devices.Products.Properties;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Telbetor.Devices.Products.Major.PAT.PAT86
{
    /// <summary>
    /// Shorthand for the full pattern, with the communication fixed to PAT86SerialPortCommunication
    /// over PAT86FrameBuilder, so a product only has to name its serial controller, which must
    /// derive from PAT86PatternSerialController.
    /// </summary>
    public abstract class PAT86Pattern<TSerialController> : PAT86Pattern<TSerialController, PAT86SerialPortCommunication<PAT86FrameBuilder>, PAT86FrameBuilder>
         where TSerialController: PAT86PatternSerialController, new()
    {
    }

    /// <summary>
    /// The same pattern over any communication of the PAT-86 protocol (for example the PAT-9xR
    /// measurement board's).
    /// </summary>
    public abstract class PAT86Pattern<TSerialController, TSerialPortCommunication, TFrameBuilder>: EepromProductPattern<TSerialController, TSerialPortCommunication, TFrameBuilder>, ISetMacAddress, IPatMeasurmentResult,
         IPatCalibration, IUnSetAllRelay, IMemoryDeviceParameter, ISerialNumber, IDiscoverableDeviceController, ICalibrationTime, IResetDiagnosticTimers, IUncertaintyOfMeasurement, IUpgrade, IControllerTestability,
        IStatus, ISetup, IAdapters, IDebug, IResetAllSetup, IServiceCounters, IUpdateProcess, ICalibrationDate, INextCalibrationDate, IResetSetupSettings, ICheckBootloaderMode, IAdjustmentPrimitiveFunctionPat9x, IGetMacAddress
         where TSerialController: PAT86SerialController<TSerialPortCommunication, TFrameBuilder>, new()
         where TSerialPortCommunication : PAT86SerialPortCommunication<TFrameBuilder>, new()
         where TFrameBuilder : PAT86FrameBuilder, new()
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PAT86Pattern()
        {
            // Each table is built once per instance and, because the setters are private, later
            // calls always read the same tables. Later steps use them as follows: Measures picks
            // the range for MeasureNoScale and MeasureScale, the combined table serves
            // MeasureScaleCombined, Settings lists the relays for SetCalibrationSetting, and the
            // name table serves CoeffAName and CoeffBName.
            CalibrationRangeMeasureConverter = new CalibrationRangeMeasureConverter();
            CalibrationRangeCombinedMeasureConverter = new CalibrationRangeCombinedMeasureConverter();
            CalibrationRangeSettingListConverter = new CalibrationRangeSettingListConverter();
            CalibrationCoeffNameConverter = new CalibrationCoeffNameConverter();
        }

        /// <summary>
        /// Гетер и сетер для <see cref="CalibrationRangeMeasureEnum"/>
        /// </summary>
        public CalibrationRangeMeasureConverter CalibrationRangeMeasureConverter { get; private set; }

        /// <summary>
        /// Gives the ranges used by MeasureScaleCombined, which is a separate table from the one
        /// used by the other measure methods.
        /// </summary>
        public CalibrationRangeCombinedMeasureConverter CalibrationRangeCombinedMeasureConverter { get; private set; }

        /// <summary>
        /// Maps each CalibrationSetting to the relays that SetCalibrationSetting switches on.
        /// </summary>
        public CalibrationRangeSettingListConverter CalibrationRangeSettingListConverter { get; private set; }

        /// <summary>
        /// Gives the coefficient A and B names returned by CoeffAName and CoeffBName.
        /// </summary>
        public CalibrationCoeffNameConverter CalibrationCoeffNameConverter { get; private set; }

        /// <summary>
        /// Reads the progress from Realizer on every get, so the value is live and not stored here.
        /// </summary>
        public decimal UpdateProgress => Realizer.UpdateProgress;

        /// <summary>
        /// Синхронно переводит устройство в калиброку
        /// </summary>
        public override void EnterCalibration()
        {
            // Calibration mode is entered by sending the CalibrationMode event with a new, empty
            // TestParameters.
            Realizer.SetEvent(Event.CalibrationMode, new TestParameters());
        }

        /// <summary>
        /// Leaves calibration by sending the ClearErrorsStateIdle event, again with an empty
        /// TestParameters.
        /// </summary>
        public override void EnterUserMode()
        {
            Realizer.SetEvent(Event.ClearErrorsStateIdle, new TestParameters());
        }

        /// <summary>
        /// Returns true only when the status reports MeterState.Calibration, and throws instead of
        /// returning when the meter is in its error state.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            Status status = Realizer.GetStatusInfo();

            if (status.MeterState == MeterState.Error)
            {
                // The debug status is read only on the error path, so that the charging error text
                // can be added to the exception message.
                DebugStatus debugStatus = Realizer.GetDebugStatus();
                string error = Resources.E_ErrorState;
                error += Environment.NewLine + "Main error: " + status.MainErrorText;
                // The charging line is added only when its text is not empty, while the main error
                // line is always added.
                if (debugStatus.Charging.ErrorText.Length > 0)
                {
                    error += Environment.NewLine + "Charging error:" + debugStatus.Charging.ErrorText;
                }
                throw new CommandRefusedException(this, error);
            }

            return (status.MeterState == MeterState.Calibration);
        }

        public override bool CheckCheckingMode()
        {
            // Because this calls CheckCalibrationMode, it also throws CommandRefusedException when
            // the meter is in an error state, and otherwise returns true for any state other than
            // Calibration.
            return (CheckCalibrationMode() == false);
        }

        public DebugStatus GetDebugStatus()
        {
            return Realizer.GetDebugStatus();
        }

        public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            Realizer.SetMacAddress(interfaceType, macAddress);
        }

        /// <summary>
        /// The PAT-86 protocol has no meter type or UI transmission orders, as on the MPI-MP1
        /// pattern.
        /// </summary>
        public void SetMeterType()
        {
            // Any call throws NotImplementedException, so callers of this interface member must
            // not use it for this device.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Also unimplemented here and always throws.
        /// </summary>
        public void SetCloseTransmitionUi()
        {
            throw new NotImplementedException();
        }

        public string GetMacAddress(MacAddressInterfaceEnum typeInterface)
        {
            return Realizer.GetMacAddress(typeInterface);
        }

        public WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput)
        {
            return Realizer.WelderVoltage(welderVoltageMeasureInput);
        }

        public IlMeasureResult Il(IlMeasureInput ilMeasureInput)
        {
            return Realizer.Il(ilMeasureInput);
        }

        /// <summary>
        /// Only starts the measurement, and the result is fetched later through IlReadResult.
        /// Nothing here checks that the two calls come in that order.
        /// </summary>
        public void IlStart(IlMeasureInput ilMeasureInput)
        {
             Realizer.IlStart(ilMeasureInput);
        }

        public IlMeasureResult IlReadResult()
        {
            return Realizer.IlReadResult();
        }

        public RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput)
        {
            return Realizer.RpeAutoZero(rpeMeasureAutoZeroInput);
        }

        /// <summary>
        /// Runs the RCD current test between a calibration-mode event and a user-mode event. If the
        /// test call throws, EnterUserMode is never reached.
        /// </summary>
        public void RcdCurrentTest(RcdCurrentTestInput rcdCurrentTestInput)
        {
            EnterCalibration();
            Realizer.RcdCurrentTest(rcdCurrentTestInput);
            EnterUserMode();
        }

        public void StopMeasure()
        {
            Realizer.StopMeasure();
        }

        public PowerMeasureResult Power(PowerMeasureInput powerMeasureInput)
        {
            return Realizer.Power(powerMeasureInput);
        }

        /// <summary>
        /// Starts the measurement only, and PowerResult reads the result afterwards.
        /// </summary>
        public void PowerStart(PowerMeasureInput powerMeasureInput)
        {
             Realizer.PowerStart(powerMeasureInput);
        }

        public PowerMeasureResult PowerResult()
        {
            return Realizer.PowerResult();
        }

        public IpeMeasureResult Ipe(IpeMeasureInput ipeMeasureInput)
        {
            return Realizer.Ipe(ipeMeasureInput);
        }

        public PreVoltageMeasureResult PreVoltage()
        {
            return Realizer.PreVoltage();
        }

        /// <summary>
        /// Pairs with RpeReadResult, in the same way that IlStart pairs with IlReadResult.
        /// </summary>
        public void RpeStart(RpeMeasureInput rpeMeasureInput)
        {
             Realizer.RpeStart(rpeMeasureInput);
        }

        public RpeMeasureResult RpeReadResult()
        {
            return Realizer.RpeReadResult();
        }

        /// <summary>
        /// Reads the result of a measurement started earlier by RisoVoltageEfficient.
        /// </summary>
        public RisoMeasureResult ReadRisoVoltageEfficitResult()
        {
            return Realizer.ReadRisoVoltageEfficitResult();
        }

        public void RisoVoltageEfficient(RisoMeasureInput risoMeasureInput)
        {
            Realizer.RisoVoltageEfficient(risoMeasureInput);
        }

        public RisoMeasureResult Riso(RisoMeasureInput risoMeasureInput)
        {
            return Realizer.Riso(risoMeasureInput);
        }

        public RpeMeasureResult Rpe(RpeMeasureInput rpeMeasureInput)
        {
            return Realizer.Rpe(rpeMeasureInput);
        }

        public RlnMeasureResult Rln(RlnMeasureInput rlnMeasureInput)
        {
            return Realizer.Rln(rlnMeasureInput);
        }

        public IsubMeasureResult Isub(IsubMeasureInput isubMeasureInput)
        {
            return Realizer.Isub(isubMeasureInput);
        }

        public IdeltaMeasureResult Idelta(IdeltaMeasureInput ideltaMeasureInput)
        {
            return Realizer.Idelta(ideltaMeasureInput);
        }

        public ItouchMeasureResult Itouch(ItouchMeasureInput itouchMeasureInput)
        {
            return Realizer.Itouch(itouchMeasureInput);
        }

        /// <summary>
        /// Pairs with ItouchReadResult, and the single-call form is Itouch.
        /// </summary>
        public void ItouchStart(ItouchMeasureInput itouchMeasureInput)
        {
            Realizer.ItouchStart(itouchMeasureInput);
        }

        public ItouchMeasureResult ItouchReadResult()
        {
            return Realizer.ItouchReadResult();
        }

        public IecMeasureResult Iec(IecMeasureInput iecMeasureInput)
        {
            return Realizer.Iec(iecMeasureInput);
        }

        /// <summary>
        /// Computes the current limit as the smallest of the nominal current, sqrt(120 /
        /// resistance) and 10 / resistance. For example, I25A at 0.5 gives sqrt(240) ≈ 15.49 and 10
        /// / 0.5 = 20, so the result is 15.49. For I10A at 2 the candidates are 10, about 7.75 and
        /// 5, so the result is 5.
        /// </summary>
        public double GetMaxCurrentForRpeMeasure(RpeCurrent rpeCurrent, double resistance)
        {
            // Stays 0 for any enum value the switch does not list, and the final Min then returns
            // 0 whenever resistance is positive.
            double maxCurrent = 0;

            switch (rpeCurrent)
            {
                case RpeCurrent.I200mA:
                    // The 200 mA case returns its fixed value without looking at resistance.
                    return 0.2;
                case RpeCurrent.I10A:
                    maxCurrent = 10;
                    break;
                case RpeCurrent.I25A:
                    maxCurrent = 25;
                    break;
                case RpeCurrent.None:
                    // With no current selected there is no limit, so the largest double is
                    // returned.
                    return double.MaxValue;
            }

            // A resistance of 0 gives positive infinity in both terms, which leaves the nominal
            // current as the minimum. A negative resistance makes the square root NaN, and
            // Math.Min then returns NaN.
            double maxCurrentS = Math.Sqrt(120 / resistance);
            double maxCurrenP = 10 / resistance;

            return (Math.Min(maxCurrent, Math.Min(maxCurrentS, maxCurrenP)));
        }

        /// <summary>
        /// Save button in prev version, when relais included must be pressed 2 times.
        /// This is hotixed behaviour
        /// </summary>
        private void ResetIfUwelderMeasureLatch(CalibrationSetting calibrationSetting)
        {
            // Only the four WelderUPeak settings get the relay pulse, and every other setting
            // passes through without any effect.
            if (calibrationSetting == CalibrationSetting.WelderUPeakFastPlus
                || calibrationSetting == CalibrationSetting.WelderUPeakFastMinus
                || calibrationSetting == CalibrationSetting.WelderUPeakNormPlus
                || calibrationSetting == CalibrationSetting.WelderUPeakNormMinus)
            {
                // Closes REL_K_UPP for 80 ms and then opens it again, blocking the calling thread
                // for that time.
                Realizer.SetRelay(RelayId.REL_K_UPP, true);
                Thread.Sleep(80);
                Realizer.SetRelay(RelayId.REL_K_UPP, false);
                // For the two Minus settings the relay is closed again and left closed, while the
                // Plus settings end with it open.
                if (calibrationSetting == CalibrationSetting.WelderUPeakFastMinus
                    || calibrationSetting == CalibrationSetting.WelderUPeakNormMinus)
                {
                    Realizer.SetRelay(RelayId.REL_K_UPP, true);
                }
            }
        }

        /// <summary>
        /// Prepares the device for one calibration step. It first clears everything, then starts
        /// the welder generator for the welder settings, then switches on the relays listed for the
        /// setting and takes one unscaled reading, whose value is discarded. Finally it enables
        /// GEN_EN for three of the Rpe settings.
        /// </summary>
        public void SetCalibrationSetting(CalibrationSetting calibrationSetting)
        {
            // ClearAll comes first, so that relays and generators from an earlier setting do not
            // stay active alongside the ones set below.
            Realizer.ClearAll();

            if (calibrationSetting == CalibrationSetting.WelderUPeakFastPlus
               || calibrationSetting == CalibrationSetting.WelderUPeakFastMinus
               || calibrationSetting == CalibrationSetting.WelderUPeakNormPlus
               || calibrationSetting == CalibrationSetting.WelderUPeakNormMinus
               || calibrationSetting == CalibrationSetting.WelderUrms)
            {
                // Unlike the latch pulse, this also covers WelderUrms. The generator is started
                // with 100 before any relay of the setting is closed.
                Realizer.SetWelderGenerator(100);
            }

            // The relays come from the Settings table for this setting and are only switched on,
            // which relies on ClearAll having opened all the others.
            foreach (RelayId relay in CalibrationRangeSettingListConverter.Settings[calibrationSetting])
            {
                Realizer.SetRelay(relay, true);
            }

            // INAux has no measure of its own here and takes the Idelta1 reading instead. This
            // reading also runs the welder latch pulse through MeasureNoScale.
            if (calibrationSetting == CalibrationSetting.INAux)
            {
                MeasureNoScale(CalibrationSetting.Idelta1);
            }
            else
            {
                MeasureNoScale(calibrationSetting);
            }

            // GEN_EN is set only after the relays and the reading, and only for RpeUT2UPE0,
            // RpeUIecPe0 and RpeUT2UT1U0. These are the same three settings for which SetGenerator
            // starts the small 200 mA generator.
            if (calibrationSetting == CalibrationSetting.RpeUT2UPE0 || calibrationSetting == CalibrationSetting.RpeUIecPe0 || calibrationSetting == CalibrationSetting.RpeUT2UT1U0)
            {
                Realizer.SetState(StateId.GEN_EN, true);
            }   
        }

        /// <summary>
        /// Looks up the range for the setting in the Measures table and returns the unscaled
        /// reading. For welder peak settings the REL_K_UPP pulse runs before the reading.
        /// </summary>
        public float MeasureNoScale(CalibrationSetting calibrationSetting)
        {//Do not remove ResetIfUwelderMeasureLatch. WTF.

            ResetIfUwelderMeasureLatch(calibrationSetting);
            return Realizer.VoltageNoScaleMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
        }

        /// <summary>
        /// Does the same as MeasureNoScale, including the latch pulse, but returns the scaled
        /// reading from CheckMeasure.
        /// </summary>
        public float MeasureScale(CalibrationSetting calibrationSetting)
        {//Do not remove ResetIfUwelderMeasureLatch. WTF.
            ResetIfUwelderMeasureLatch(calibrationSetting);
            return Realizer.CheckMeasure(CalibrationRangeMeasureConverter.Measures[calibrationSetting]);
        }

        /// <summary>
        /// Uses the combined-range table and, unlike the other two measure methods, does not pulse
        /// the welder latch relay.
        /// </summary>
        public float MeasureScaleCombined(CalibrationSetting calibrationSetting)
        {
            return Realizer.CheckMeasure(CalibrationRangeCombinedMeasureConverter.Measures[calibrationSetting]);
        }

        /// <summary>
        /// Returns the name of the first calibration coefficient for the setting, read from the
        /// name table.
        /// </summary>
        public string CoeffAName(CalibrationSetting calibrationSetting)
        {
            return CalibrationCoeffNameConverter.CoeffNameA[calibrationSetting];
        }

        public string CoeffBName(CalibrationSetting calibrationSetting)
        {
            return CalibrationCoeffNameConverter.CoeffNameB[calibrationSetting];
        }

        public void UnSetAllRelay()
        {
            Realizer.ClearAll();
        }

        /// <summary>
        /// Starts the generator that a calibration setting needs. It returns float.NaN when the
        /// setting has no nominal value, and returns the nominal current in amperes for the RCD and
        /// PRCD settings.
        /// </summary>
        public float SetGenerator(CalibrationSetting calibrationSetting)
        {
            switch (calibrationSetting)
            {
                case CalibrationSetting.RisoI0:
                case CalibrationSetting.RisoI1:
                case CalibrationSetting.RisoI2:
                case CalibrationSetting.RisoI3:
                    // All four RisoI settings use the same 100 V generator, and only RisoUhv uses
                    // the 500 V one.
                    Realizer.SetRisoGenerator(RisoGeneratorVoltage.Riso100V);
                    return float.NaN;
                case CalibrationSetting.RisoUhv:
                    Realizer.SetRisoGenerator(RisoGeneratorVoltage.Riso500V);
                    return float.NaN;
                case CalibrationSetting.RpeUIecPe0:
                case CalibrationSetting.RpeUT2UPE0:
                case CalibrationSetting.RpeUT2UT1U0:
                    // The three settings that SetCalibrationSetting ends with GEN_EN use the small
                    // 200 mA generator, while RpeI0 and the settings ending in 1 use the normal
                    // one.
                    Realizer.SetRpe200mASmallGenerator();
                    return float.NaN;
                case CalibrationSetting.RpeI0:
                case CalibrationSetting.RpeUIecPe1:
                case CalibrationSetting.RpeUT2UPE1:
                case CalibrationSetting.RpeUT2UT1U1:
                    Realizer.SetRpe200mAGenerator();
                    return float.NaN;
                case CalibrationSetting.ISub0:
                case CalibrationSetting.ISub1:
                case CalibrationSetting.ISub2:
                case CalibrationSetting.ISub3:
                case CalibrationSetting.ISubULN0:
                case CalibrationSetting.ISubULN1:
                case CalibrationSetting.ISubULN2:
                case CalibrationSetting.ISubUNPe:
                case CalibrationSetting.ISubHv_0:
                case CalibrationSetting.ISubHv_1:
                    Realizer.SetIsubGenerator();
                    return float.NaN;
                case CalibrationSetting.RcdGenerator10mA:
                case CalibrationSetting.RcdGenerator30mA:
                case CalibrationSetting.RcdGenerator50mA:
                case CalibrationSetting.RcdGenerator150mA:
                    // For example, RcdGenerator30mA maps to 0.03f, so the generator is set to 0.03
                    // with a positive sine shape, and 0.03 is also returned. The mapping method is
                    // called twice, and both calls give the same value.
                    Realizer.SetRcdGenerator(GetRcdCurrentFromCalibrationSettings(calibrationSetting), RcdShape.RcdSinPositive);
                    return GetRcdCurrentFromCalibrationSettings(calibrationSetting);
                case CalibrationSetting.PrcdGenerator10mA:
                case CalibrationSetting.PrcdGenerator30mA:
                case CalibrationSetting.PrcdGenerator50mA:
                case CalibrationSetting.PrcdGenerator150mA:
                    // Uses the same current mapping as the RCD cases but the PRCD generator.
                    Realizer.SetPrcdGenerator(GetRcdCurrentFromCalibrationSettings(calibrationSetting), RcdShape.RcdSinPositive);
                    return GetRcdCurrentFromCalibrationSettings(calibrationSetting);
                default:
                    // Any other setting, for example a measurement-only setting such as
                    // WelderUrms, throws an exception that includes the enum name, so the caller
                    // can see which setting has no generator here.
                    throw new NotImplementedException("SetGenerator:" + Enum.GetName(typeof(CalibrationSetting), calibrationSetting));
            }
        }

        public void ResetAllGenerators()
        {
            Realizer.ResetAllGenerators();
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Computed locally by the static UncertaintyPAT86 from the value and the function,
            // with no call to the device.
            return UncertaintyOfMeasurement.UncertaintyPAT86(measurmentValue, measurementFunction);
        }

        public void ResetDiagnosticTimers()
        {
            Realizer.ResetDiagnosticTimers();
        }

        /// <summary>
        /// Сбрасывает все настройки и индивидуальные настройки и тестпараметеры
        /// </summary>
        public void ResetAllSetup()
        {
            Realizer.ResetAllSetup();
        }

        /// <summary>
        /// Сбрасывает все настройки и индивидуальные настройки и тестпараметеры
        /// </summary>
        public void ResetSetupSettings()
        {
            Realizer.ResetSetupSettings();
        }

        /// <summary>
        /// Устанавливает следующую дату калибровки
        /// </summary>
        /// <param name="nextCalibrationDate">Следующая дата калибровки</param>
        public void SetNextCalibrationDateTime(DateTime nextCalibrationDate)
        {
            Realizer.SetNextCalibrationDateTime(nextCalibrationDate);
        }

        /// <summary>
        /// Читате следующую дату калибровки
        /// </summary>
        public DateTime GetNextCalibrationDateTime()
        {
            return Realizer.GetNextCalibrationDateTime();
        }

        public ushort GetCalibrationTimeStartAddress()
        {
            // A fixed address returned without asking the device.
            return 490;
        }

        public bool CheckCommunicationAfterUpgrade()
        {
            // Always reports success.
            return true;
        }

        public string GetUpgradeInstruction()
        {
            // No upgrade instruction text is provided.
            return string.Empty;
        }

        public int GetTimeToDelayStartAfterUpdate()
        {
            // This and the following upgrade getters return constants from Pat86UpgradeConsts and
            // do not talk to the device.
            return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }

        public int GetTimeToStartAfterUpdate()
        {
            return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
        }

        public byte[] GetUpgradeKeyValueRC4()
        {
            return Pat86UpgradeConsts.GetConstKeyValueRC4;
        }

        public int GetUpgradeRC4IndexRandomValue1()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        public byte[] GetUpgradeKeyXor()
        {
            return Pat86UpgradeConsts.GetConstKeyXor;
        }

        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            // The upgrade steps are erase here, then pages through UpgradeSendPage, then the CRC
            // through UpgradeSendCrcAndComplete. Each call is forwarded as it stands, and nothing
            // here enforces that order.
            Realizer.UpgradeEraseMemoryEnterCalibrationMode();
        }

        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            // The parameter name says each call carries a quarter of a page, tagged with its page
            // number.
            Realizer.UpgradeSendPage(pageNumber, quarterPage);
        }

        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            Realizer.UpgradeSendCrcAndComplete(crc);
        }

        public bool CheckBootloaderMode()
        {
            return Realizer.CheckBootloaderMode();
        }

        public byte GetFlashContentCharDefaultValue()
        {
            return Pat86UpgradeConsts.GetFlashContentCharDefaultValue;
        }

        public byte GetFlashContentCharLF()
        {
            return Pat86UpgradeConsts.GetFlashContentCharLF;
        }

        public byte GetFlashContentCharCR()
        {
            return Pat86UpgradeConsts.GetFlashContentCharCR;
        }

        public string GetFirmwareFileName(string deviceType)
        {
            // Matches the device type by plain string equality against ElvaLixConsts.Fake, and
            // every other value gets the normal firmware file.
            if (deviceType == ElvaLixConsts.Fake)
            {
                return "PAT-9x_MB_Firmware_FAKE.hex";
            }
            else
            {
                return "PAT-9x_MB_Firmware.hex";
            }
        }

        public uint GetFirmwarePositionStart()
        {
            return Pat86UpgradeConsts.GetFirmwarePositionStart;
        }

        public uint GetFirmwarePositionEnd()
        {
            return Pat86UpgradeConsts.GetFirmwarePositionEnd;
        }

        public ushort GetUpgradePacketLength()
        {
            return  Pat86UpgradeConsts.GetUpgradePacketLength;
        }

        public List<string> GetDeviceName()
        {
            return Realizer.MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return Realizer.MeterHwTypes;
        }

        public string ObtainDeviceType()
        {
            return Realizer.ObtainDeviceType();
        }

        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            // Always reports FileContain as the verification type.
            return FirmwareVerificationType.FileContain;
        }

        public Status GetStatusInfo()
        {
            return Realizer.GetStatusInfo();
        }

        /// <param name="eventPat">Событие</param>
        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            // The general form of EnterCalibration and EnterUserMode, taking any event together
            // with the caller's own test parameters.
            Realizer.SetEvent(eventPat, testParameters);
        }

        public List<TestParameters> GetAllTestParameters()
        {
            return Realizer.GetAllTestParameters();
        }

        public SetupContainerBase GetSetup()
        {
            return Realizer.GetSetup();
        }

        public List<ServiceCountersContainer> ServiceCountersGet()
        {
            return Realizer.GetServiceCounters();
        }

        public void ClearAll()
        {
            // This is the same call that SetCalibrationSetting and UnSetAllRelay make.
            Realizer.ClearAll();
        }

        public void SetRelay(RelayId index, bool state)
        {
            Realizer.SetRelay(index, state);
        }

        public bool CheckRelay(RelayId index)
        {
            return Realizer.CheckRelay(index);
        }

        public void SetState(StateId index, bool state)
        {
            Realizer.SetState(index, state);
        }

        public bool CheckState(StateId index)
        {
            return Realizer.CheckState(index);
        }

        public float CheckMeasure(Ranges range)
        {
            return Realizer.CheckMeasure(range);
        }

        public float VoltageNoScaleMeasure(Ranges range)
        {
            return Realizer.VoltageNoScaleMeasure(range);
        }

        public void SetRisoGenerator(RisoGeneratorVoltage risoVoltage)
        {
            Realizer.SetRisoGenerator(risoVoltage);
        }

        public void SetRpe200mAGenerator()
        {
            Realizer.SetRpe200mAGenerator();
        }

        public void SetRpe200mASmallGenerator()
        {
            Realizer.SetRpe200mASmallGenerator();
        }

        /// <param name="pwmValue">Коммутируемый ток генератора</param>
        public void SetRpe25AGenerator(float pwmValue)
        {
            Realizer.SetRpe25AGenerator(pwmValue);
        }


        public void SetIsubGenerator()
        {
            Realizer.SetIsubGenerator();
        }

        /// <param name="pwmValue">Коммутируемый ток генератора</param>
        public void SetWelderGenerator(float pwmValue)
        {
            Realizer.SetWelderGenerator(pwmValue);
        }

        public void SetRcdGenerator(float current, RcdShape rcdShape)
        {
            Realizer.SetRcdGenerator(current, rcdShape);
        }

        public void SetPrcdGenerator(float current, RcdShape rcdShape)
        {
            Realizer.SetPrcdGenerator(current, rcdShape);
        }

        /// <summary>
        /// Converts an RCD or PRCD calibration setting to its nominal current in amperes, for
        /// example 150 mA to 0.15f. Both families share each case, so the same nominal current
        /// gives the same value for either generator.
        /// </summary>
        private float GetRcdCurrentFromCalibrationSettings(CalibrationSetting calibrationSetting)
        {
            switch (calibrationSetting)
            {
                case CalibrationSetting.RcdGenerator10mA:
                case CalibrationSetting.PrcdGenerator10mA:
                    return 0.01f;
                case CalibrationSetting.RcdGenerator30mA:
                case CalibrationSetting.PrcdGenerator30mA:
                    return 0.03f;
                case CalibrationSetting.RcdGenerator50mA:
                case CalibrationSetting.PrcdGenerator50mA:
                    return 0.05f;
                case CalibrationSetting.RcdGenerator150mA:
                case CalibrationSetting.PrcdGenerator150mA:
                    return 0.15f;
                default:
                    // Only SetGenerator calls this, and only for RCD or PRCD settings, so this
                    // branch is reached only if the two switch lists fall out of step.
                    throw new NotImplementedException("GetRcdCurrentFromCalibrationSettings->Not Rcd/Prcd settings");
            }
        }

        public void UpdateProcess(string path)
        {
            // Passes the path through unchanged, and UpdateProgress reports the progress read from
            // Realizer.
            Realizer.UpdateProcess(path);
        }

        /// <summary>
        /// Устанавливает дату калиброрвки в памяти
        /// </summary>
        /// <param name="lastCalibrationDate">Дата калибровки</param>
        public void SetLastCalibrationDateTime(DateTime lastCalibrationDate)
        {
            Realizer.SetLastCalibrationDateTime(lastCalibrationDate);
        }

        /// <summary>
        /// Получает дату последней калибровки
        /// </summary>
        public DateTime GetLastCalibrationDateTime()
        {
            return Realizer.GetLastCalibrationDateTime();
        }

        public CalibrationDateContainer GetCalibrationTime()
        {
            return Realizer.GetCalibrationTime();
        }

        public void ClearMemory()
        {
            Realizer.ClearMemory();
        }

        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            return Realizer.GetAdapters();
        }
    }
}
