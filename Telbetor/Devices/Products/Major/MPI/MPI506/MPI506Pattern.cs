/*
 * Implements the MPI-506 device controller on top of the shared EEPROM product base. It covers
 * setup, upgrade, status, adapter, service counter and measurement operations. Most members cast
 * Realizer to the MPI506 serial controller and pass their arguments through unchanged, while the
 * upgrade getters return constants from the PAT86 upgrade code. For calibration,
 * SetCalibrationSetting releases all relays and closes the path for one point. MeasureNoScale or
 * MeasureScaleCombined then reads that point, and CoeffAName and CoeffBName give the names of the
 * coefficients that belong to it. Each of these calibration members builds its own lookup table on
 * every call and throws NotImplementedException for a setting it does not handle.
 */
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurements.Enums;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Interfaces;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Upgrade;
using Telbetor.Devices.Products.Major.MPI.MPI506.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Event = Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums.Event;
using Ranges = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums.Ranges;
using RelayId = Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums.RelayId;

namespace Telbetor.Devices.Products.Major.MPI.MPI506
{
    /// <summary>
    /// Device controller for the MPI-506 family. Every device call goes through Realizer cast to
    /// the MPI506 serial controller type. If Realizer holds any other type, each such cast throws
    /// InvalidCastException.
    /// </summary>
    public abstract class
        MPI506Pattern<TSerialController> : EepromProductPattern<TSerialController,
            MPI506SerialPortCommunication<MPI506FrameBuilder>,
            MPI506FrameBuilder>, IUnSetAllRelay, ISetMacAddress, IUpgrade, IDiscoverableDeviceController,
            IControllerTestability, IUncertaintyOfMeasurement, IStatus, ISetup, IAdapters,
            IRcdGenerator, ICommonMeterCalibration, IMemoryDeviceParameter, ISerialNumber, ICalibrationTime,
            IResetDiagnosticTimers, IResetAllSetup, IServiceCounters, IMPI506Measurements, IUpdateProcess,
            IResetSetupSettings
        where TSerialController : MPI506PatternSerialController, new()
    {
        /// <summary>
        /// Upgrade progress as reported by the serial controller.
        /// </summary>
        public decimal UpdateProgress => ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>,
            MPI506FrameBuilder>)Realizer).UpdateProgress;


        /// <summary>
        /// The serial number is written first and only then is all setup reset. The reset happens
        /// on every serial number change.
        /// </summary>
        public override void SetSerialNumber(string serialNumber)
        {
            // The base write runs first. If it throws, ResetAllSetup is never reached, so the
            // setup is reset only after a serial number write that returned normally.
            base.SetSerialNumber(serialNumber);
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ResetAllSetup();
        }

        /// <summary>
        /// This class keeps no mode state of its own. Each call is passed to the controller again,
        /// whatever mode was entered before.
        /// </summary>
        public override void EnterCalibration()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .EnterCalibration();
        }

        /// <summary>
        /// ResetToIdle makes this same controller call, so returning to idle and entering user mode
        /// have the same effect here.
        /// </summary>
        public override void EnterUserMode()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .EnterUserMode();
        }

        /// <summary>
        /// Always reports calibration mode without querying the device.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return true;
        }

        public override bool CheckCheckingMode()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The interface selector and the MAC text go to the controller as given. The address is
        /// not parsed or checked in this class.
        /// </summary>
        public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .SetMacAddress(interfaceType, macAddress);
        }

        public void SetMeterType()
        {
            throw new NotImplementedException();
        }

        public void SetCloseTransmitionUi()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always false, so callers never get a positive communication check after an upgrade from
        /// this model.
        /// </summary>
        public bool CheckCommunicationAfterUpgrade()
        {
            return false;
        }

        /// <summary>
        /// The instruction text is read from the Resources class in this model's Properties
        /// namespace rather than built in code.
        /// </summary>
        public string GetUpgradeInstruction()
        {
            return Resources.M_UpgradeInstruction;
        }

        public int GetTimeToDelayStartAfterUpdate()
        {
            // The upgrade timing and key values come from the PAT86 upgrade constants shared with
            // that family.
            return Pat86UpgradeConsts.GetTimeToDelayStartAfterUpdate;
        }

        /// <summary>
        /// This start delay and the delay above are both taken as they are from Pat86UpgradeConsts.
        /// Neither is adjusted for this model.
        /// </summary>
        public int GetTimeToStartAfterUpdate()
        {
            return Pat86UpgradeConsts.GetTimeToStartAfterUpdate;
        }

        /// <summary>
        /// Returns the RC4 key constant used by the upgrade. It comes from the same PAT86 constants
        /// as the two index values and the XOR key below, so changing those constants changes them
        /// for this model too.
        /// </summary>
        public byte[] GetUpgradeKeyValueRC4()
        {
            return Pat86UpgradeConsts.GetConstKeyValueRC4;
        }

        /// <summary>
        /// The first of the two RC4 index values. It is passed through with no range check in this
        /// class.
        /// </summary>
        public int GetUpgradeRC4IndexRandomValue1()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue1;
        }

        public int GetUpgradeRC4IndexRandomValue2()
        {
            return Pat86UpgradeConsts.GetUpgradeRC4IndexRandomValue2;
        }

        /// <summary>
        /// The XOR key comes from the same constants class as the RC4 key above.
        /// </summary>
        public byte[] GetUpgradeKeyXor()
        {
            return Pat86UpgradeConsts.GetConstKeyXor;
        }

        /// <summary>
        /// This class keeps no upgrade state. The order of the erase step, the page sends and the
        /// closing CRC is left to the caller, and each step is just passed to the controller.
        /// </summary>
        public void UpgradeEraseMemoryEnterCalibrationMode()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .UpgradeEraseMemoryEnterCalibrationMode();
        }

        /// <summary>
        /// The page number and the data go out as given. The length of quarterPage is not checked
        /// here.
        /// </summary>
        public void UpgradeSendPage(ushort pageNumber, byte[] quarterPage)
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .UpgradeSendPage(pageNumber, quarterPage);
        }

        /// <summary>
        /// The CRC value is the caller's own and is sent as is. No CRC is computed in this class.
        /// </summary>
        public void UpgradeSendCrcAndComplete(ushort crc)
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .UpgradeSendCrcAndComplete(crc);
        }

        /// <summary>
        /// The bootloader check is read from the controller on every call, with nothing cached
        /// here.
        /// </summary>
        public bool CheckBootloaderMode()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .CheckBootloaderMode();
        }

        /// <summary>
        /// The default fill byte and the line feed and carriage return bytes below all come from
        /// the PAT86 constants.
        /// </summary>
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
            // For example, deviceType "A" gives "MPI-50x_MB_Firmware_A.hex". A null deviceType is
            // concatenated as empty text.
            return "MPI-50x_MB_Firmware_" + deviceType + ".hex";
        }

        /// <summary>
        /// The firmware start and end positions are both read from the PAT86 constants and returned
        /// unchanged.
        /// </summary>
        public uint GetFirmwarePositionStart()
        {
            return Pat86UpgradeConsts.GetFirmwarePositionStart;
        }

        public uint GetFirmwarePositionEnd()
        {
            return Pat86UpgradeConsts.GetFirmwarePositionEnd;
        }

        /// <summary>
        /// The packet length for upgrade transfers comes from the same constants class.
        /// </summary>
        public ushort GetUpgradePacketLength()
        {
            return Pat86UpgradeConsts.GetUpgradePacketLength;
        }

        /// <summary>
        /// The names come from the controller's MeterDeviceNames property. GetDeviceTypes reads its
        /// MeterHwTypes property instead.
        /// </summary>
        public List<string> GetDeviceName()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .MeterDeviceNames;
        }

        public List<string> GetDeviceTypes()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .MeterHwTypes;
        }

        /// <summary>
        /// Unlike the two list getters, this calls the controller's ObtainDeviceType method rather
        /// than reading a property.
        /// </summary>
        public string ObtainDeviceType()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ObtainDeviceType();
        }

        public FirmwareVerificationType GetFirmwareVerificationType()
        {
            // Firmware is verified by file content.
            return FirmwareVerificationType.FileContain;
        }

        /// <summary>
        /// This is the same controller call that SetSerialNumber makes after it writes a new serial
        /// number.
        /// </summary>
        public void ResetAllSetup()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ResetAllSetup();
        }

        /// <summary>
        /// The call is passed to the controller. No timer value is kept in this class.
        /// </summary>
        public void ResetDiagnosticTimers()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ResetDiagnosticTimers();
        }
        

        /// <summary>
        /// The status comes straight from the controller. StartVoltageConverterMeasure and
        /// StartRe3PMeasurement return the same Status type.
        /// </summary>
        public Status GetStatusInfo()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetStatusInfo();
        }

        /// <summary>
        /// The PAT86 Event value, which is aliased at the top of the file, is passed to the
        /// controller unchanged together with its test parameters.
        /// </summary>
        public void SetEvent(Event eventPat, TestParameters testParameters)
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .SetEvent(eventPat, testParameters);
        }

        /// <summary>
        /// Returns the controller's list of test parameters. Its elements have the same type that
        /// SetEvent takes.
        /// </summary>
        public List<TestParameters> GetAllTestParameters()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetAllTestParameters();
        }

        /// <summary>
        /// This is a separate controller call from ResetAllSetup. The two are exposed through
        /// different interfaces, IResetSetupSettings and IResetAllSetup.
        /// </summary>
        public void ResetSetupSettings()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ResetSetupSettings();
        }

        /// <summary>
        /// The setup comes back typed as SetupContainerBase, straight from the controller.
        /// </summary>
        public SetupContainerBase GetSetup()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetSetup();
        }

        /// <summary>
        /// Releases every relay through the controller's ClearAll.
        /// </summary>
        public void UnSetAllRelay()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ClearAll();
        }

        /// <summary>
        /// Virtual, so a derived model can supply its own uncertainty rules. By default it uses the
        /// MPI506 uncertainty rules.
        /// </summary>
        public virtual UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            // The value and the function go unchanged to the static MPI506 rule. An override
            // replaces this whole call, not just part of it.
            return UncertaintyOfMeasurement.UncertaintyMPI506(measurmentValue, measurementFunction);
        }

        /// <summary>
        /// This is an explicit interface member, so it can only be reached through an IRcdGenerator
        /// reference. The double amplitude is narrowed to float and sent through
        /// SetRcdGeneratorWithoutConfirmation.
        /// </summary>
        void IRcdGenerator.RcdGeneratorTest(SignalType signalType, double amplitude, double multiplier,
            bool correction, uint periods)
        {
            // The signal type is mapped to the device's RcdShape. The cast throws if the converter
            // yields anything but an RcdShape.
            var signalTypeConverter = new SignalTypeConverter();
            var rcdShape = (RcdShape)signalTypeConverter.ConvertTo(signalType, typeof(RcdShape));

            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .SetRcdGeneratorWithoutConfirmation((float)amplitude, rcdShape);
        }

        /// <summary>
        /// This second explicit overload builds the current from the range and multiplier enums
        /// instead of taking a raw amplitude. The current is computed in float before it is sent.
        /// </summary>
        void IRcdGenerator.RcdGeneratorTest(SignalType signalType, RcdCurrentRange currentRange,
            RCDMultiplier multiplier, bool correction, uint periods)
        {
            // Correction raises the requested RCD current by 4 %. Without it the range and
            // multiplier are used as they are.
            var corr = 1.0d;
            if (correction)
            {
                corr = 1.04;
            }

            // The signal mapping is the same as in the other overload. If the signal type cannot
            // be mapped, the converter or the cast fails before any device call is made.
            var signalTypeConverter = new SignalTypeConverter();
            var rcdShape = (RcdShape)signalTypeConverter.ConvertTo(signalType, typeof(RcdShape));
            // The range and multiplier converters are created on each call, like the signal
            // converter above.
            var rangeConverter = new RcdCurrentRangeConverter();
            // ConvertTo returns an object holding a double. It must be unboxed to double before
            // narrowing to float, because casting the object straight to float throws
            // InvalidCastException.
            var rng = (float)(double)rangeConverter.ConvertTo(currentRange, typeof(double));
            var multiplierConverter = new RCDMultiplierConverter();
            var mult = (float)(double)multiplierConverter.ConvertTo(multiplier, typeof(double));
            // The target current is range × correction × multiplier. For example, a converted
            // range of 0.03 with correction on (1.04) and multiplier 2 gives 0.03 × 1.04 × 2 =
            // 0.0624. With correction off the factor is 1.0.
            rng *= (float)corr * mult;
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .SetRcdGeneratorWithoutConfirmation(rng, rcdShape);
        }


        /// <summary>
        /// Puts the tester into the state for one calibration point. How long the call blocks
        /// depends on the point: 100 ms for the relay-only points, 100 + 500 = 600 ms for the
        /// continuity points, and 100 + 2000 = 2100 ms for the RisoCurrent points, plus the time
        /// the controller calls take.
        /// </summary>
        public void SetCalibrationSetting(Communication.Eeprom.Families.CommonMeterCalibrationSetting calibrationSetting)
        {
            // Insulation generator setting for each calibration point, built anew on every call.
            // The lookup below only runs for RisoCurrent0..3, which are all keys here, so it
            // cannot miss.
            var riso =
                new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, RisoVoltage>
                {
                    { Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoVoltage1200V, (RisoVoltage)50 },
                    {
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0,
                        (RisoVoltage)25
                    },
                    {
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1,
                        (RisoVoltage)25
                    },
                    {
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2,
                        (RisoVoltage)25
                    },
                    {
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3,
                        (RisoVoltage)25
                    }
                };
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ClearAll();
            // Every relay is released first, then there is a 100 ms pause before this point's
            // relays are closed. Each point therefore starts from the same all-open state,
            // whatever was set before.
            Thread.Sleep(100);
            // Every SetRelay call in this switch passes true, so the branches only close relays.
            // None needs to open one, because ClearAll has already released them all.
            switch (calibrationSetting)
            {
                // K3 is also used by the loop points, K4 by the continuity points and K7 by
                // ReCurrent. Battery is the only point that closes all three of them together.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.Battery:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_3, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_4, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_7, true);
                    break;
                // LN and Up share one relay path, K2 plus K3. They differ only in the range
                // MeasureNoScale reads: U_SD1_LOOP_LN for LN and U_SD2_LOOP_UP for Up.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLN:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltUp:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_2, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_3, true);
                    break;
                // L-PE closes only K3 and N-PE closes only K2. Closing both of them gives the LN
                // path above.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLPe:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_3, true);
                    break;
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltNPe:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_2, true);
                    break;
                // Six settings share this branch. RcontVoltagePlusLow closes K2, K3 and K4, adds
                // K1 because it is a Plus variant, starts the RCont generator because it is a Low
                // variant, and then waits 500 ms. RxCurrent closes K2, K3 and K4 without K1 and
                // starts the Rx generator.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusHigh:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusLow:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RContCurrent:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RxCurrent:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_2, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_3, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_4, true);
                    // Only the Plus variants add K1. The Minus variants share the same K2/K3/K4
                    // path without it.
                    if (calibrationSetting ==
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh ||
                        calibrationSetting ==
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow)
                    {
                        ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                            .SetRelay(RelayId.REL_K_1, true);
                    }

                    // The Rx generator drives the High variants and RxCurrent. The Low variants
                    // and RContCurrent use the RCont generator instead.
                    if (calibrationSetting ==
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh ||
                        calibrationSetting ==
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusHigh
                        || calibrationSetting ==
                        Communication.Eeprom.Families.CommonMeterCalibrationSetting.RxCurrent)
                    {
                        ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                            .SetRxGenerator();
                    }
                    else
                    {
                        ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                            .SetRContGenerator();
                    }

                    // A 500 ms wait follows before returning, so a caller that measures right
                    // after reads a settled generator output.
                    Thread.Sleep(500);

                    break;
                // The four insulation current points close the same K5 and K6 path. Each then sets
                // the generator to its entry in the riso table, and all four entries hold the same
                // cast value 25.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_5, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_6, true);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRisoGenerator(riso[calibrationSetting]);

                    // The insulation generator gets 2 s to settle before control returns to the
                    // caller.
                    Thread.Sleep(2000);
                    // Nothing in this method releases K5, K6 or the generator after the settle
                    // wait. They stay as set when the method returns.
                    break;
                // The earth generator is started before K7 is closed.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.ReCurrent:
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetReGenerator(ReGeneratorSettings.Un25V125Hz);
                    ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                        .SetRelay(RelayId.REL_K_7, true);
                    // ReCurrent returns with no settle wait, unlike the insulation and continuity
                    // points. The earth generator is left running at the Un25V125Hz setting.
                    break;
                // Case order has no effect in a switch. Any setting not listed in this switch
                // throws here, after every relay has already been released.
                default:
                    // RcdGenerator5mA is not listed in this switch. It therefore throws
                    // "SetCalibrationPoint NotImplemented: RcdGenerator5mA" here, while
                    // MeasureNoScale handles that point by starting the generator itself.
                    throw new NotImplementedException("SetCalibrationPoint NotImplemented: " +
                                                      Enum.GetName(
                                                          typeof(Communication.Eeprom.Families.
                                                              CommonMeterCalibrationSetting),
                                                          calibrationSetting));
                // These points are accepted with no relay or generator set. They leave the tester
                // in the all-released state from ClearAll above.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN500V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN50V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe500V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe50V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe20V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe5V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe500V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe50V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe20V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe5V:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.ThumbTack:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoVoltage1200V:
                // The RcdRe points only need the released state here. MeasureNoScale then gets
                // their value from the controller's RcdReCalibration call.
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe5000:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe3333:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe1660:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe500:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe166:
                case Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe100:
                    break;
            }
        }

        /// <summary>
        /// Reads one raw, unscaled value for a calibration point. RCD generator points report the
        /// requested current, RcdRe points report the device's RcdRe calibration result, and every
        /// other mapped point reads its ADC range. An unmapped point throws
        /// NotImplementedException.
        /// </summary>
        public RmsAvgResult MeasureNoScale(Communication.Eeprom.Families.CommonMeterCalibrationSetting calibrationSetting)
        {
            // Avg and Rms keep their RmsAvgResult defaults unless a branch sets them. Only the
            // range branch sets Avg.
            var ret = new RmsAvgResult();
            // The lookup tables are rebuilt on each call. Add throws ArgumentException if the same
            // key is added twice, so each setting may appear only once per table.
            var range = new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, Ranges>();
            // No relays are changed in this method. The reading reflects whatever path the last
            // SetCalibrationSetting call left closed.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.Battery, Ranges.U_SD0_BAT);

            // In the mains voltage points the digit at the end of the range follows the nominal
            // voltage: LPe 500V maps to _3, 50V to _2, 20V to _1 and 5V to _0.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN500V,
                Ranges.U_SD1_MAINS_LN_3);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN50V,
                Ranges.U_SD1_MAINS_LN_2);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe500V,
                Ranges.U_SD1_MAINS_LPE_3);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe50V,
                Ranges.U_SD1_MAINS_LPE_2);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe20V,
                Ranges.U_SD1_MAINS_LPE_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe5V,
                Ranges.U_SD1_MAINS_LPE_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe500V,
                Ranges.U_SD1_MAINS_NPE_3);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe50V,
                Ranges.U_SD1_MAINS_NPE_2);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe20V,
                Ranges.U_SD1_MAINS_NPE_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe5V,
                Ranges.U_SD1_MAINS_NPE_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ThumbTack,
                Ranges.U_SD1_MAINS_TOUCH);

            // LoopVoltUp is the only loop point read on an SD2 range. The other three use SD1.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLN,
                Ranges.U_SD1_LOOP_LN);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLPe,
                Ranges.U_SD1_LOOP_LPE);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltNPe,
                Ranges.U_SD1_LOOP_NPE);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltUp,
                Ranges.U_SD2_LOOP_UP);

            // The Plus and Minus continuity voltages share one range per level. Their polarity
            // comes from the relays set in SetCalibrationSetting, not from the range.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh,
                Ranges.U_SD1_RCONT_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusHigh,
                Ranges.U_SD1_RCONT_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow,
                Ranges.U_SD1_RCONT_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusLow,
                Ranges.U_SD1_RCONT_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RContCurrent,
                Ranges.I_SD2_RCONT);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RxCurrent, Ranges.I_SD2_RCONT);

            // RisoVoltage1200V is read on U_SD1_RISO_4. MeasureScaleCombined uses that same range
            // for all four RisoCurrent points.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoVoltage1200V,
                Ranges.U_SD1_RISO_4);
            // RisoCurrent0 to RisoCurrent3 map one to one onto I_SD2_RISO_0 to I_SD2_RISO_3.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0,
                Ranges.I_SD2_RISO_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1,
                Ranges.I_SD2_RISO_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2,
                Ranges.I_SD2_RISO_2);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3,
                Ranges.I_SD2_RISO_3);

            // ReCurrent is read on the internal earth range. SetCalibrationSetting starts the
            // earth generator and closes K7 for this point.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ReCurrent, Ranges.I_SD2_RE_INT);

            // Only these six keys exist in this table. A setting whose name contains RcdRe but is
            // not listed here would pass the name test below and then fail with
            // KeyNotFoundException.
            var rcdSettings =
                new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, RcdReRange>();
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe5000, RcdReRange.RcdRe5000);
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe3333, RcdReRange.RcdRe3333);
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe1660, RcdReRange.RcdRe1660);
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe500, RcdReRange.RcdRe500);
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe166, RcdReRange.RcdRe166);
            rcdSettings.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe100, RcdReRange.RcdRe100);


            // These are the RCD generator calibration currents in amperes: 5 mA and 500 mA.
            var rcdTa = new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, float>();


            // The RcdGenerator points are in neither range nor rcdSettings. Only the first branch
            // below handles them.
            rcdTa.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator5mA, 0.005f);
            rcdTa.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator500mA, 0.5f);

            // The generator is started at the nominal current, and Rms returns that same nominal
            // value rather than a reading. Avg keeps its default.
            if (calibrationSetting is Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator5mA or Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator500mA)
            {
                ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                    .SetRcdGenerator(rcdTa[calibrationSetting], RcdShape.RcdSinPositive);
                // For example, RcdGenerator500mA sends 0.5f with RcdSinPositive and returns Rms =
                // 0.5. RcdGenerator5mA sends and returns 0.005.
                ret.Rms = rcdTa[calibrationSetting];
            }
            else if (Enum.GetName(
                         typeof(Communication
                             .Eeprom.Families.CommonMeterCalibrationSetting), calibrationSetting).Contains("RcdRe"))
            {
                // The name test runs before the range lookup, so an RcdRe setting reaches
                // RcdReCalibration and never the range table. Its result is stored in Rms only.
                ret.Rms = ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                    .RcdReCalibration(rcdSettings[calibrationSetting]);
            }
            else if (range.ContainsKey(calibrationSetting))
            {
                // Both Avg and Rms are copied from the device reading for the mapped range.
                var ra = ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                    .MeasureNoScaleRmsAvg(range[calibrationSetting]);
                ret.Avg = ra.Avg;
                ret.Rms = ra.Rms;
            }
            else
            {
                // No device call has been made for the setting by this point, because every lookup
                // above is local. The message names the enum member.
                throw new NotImplementedException("MeasureNoScale NotImplemented: " +
                                                  Enum.GetName(
                                                      typeof(Communication.Eeprom.Families
                                                          .CommonMeterCalibrationSetting),
                                                      calibrationSetting));
            }

            return ret;
        }

        /// <summary>
        /// Prepares the point and then reads the device's scaled RMS/average on the range mapped
        /// here. This range can differ from the one MeasureNoScale reads: the RisoCurrent points
        /// are read on the insulation voltage range.
        /// </summary>
        public RmsAvgResult MeasureScaleCombined(Communication.Eeprom.Families.CommonMeterCalibrationSetting calibrationSetting)
        {
            // Only ten settings are mapped here: the four RisoCurrent points, the five continuity
            // points other than RxCurrent, and PreVoltageLPe20V.
            var range = new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, Ranges>();
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0, Ranges.U_SD1_RISO_4);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1, Ranges.U_SD1_RISO_4);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2, Ranges.U_SD1_RISO_4);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3, Ranges.U_SD1_RISO_4);

            // These continuity ranges match the ones MeasureNoScale uses, so for these points the
            // raw read and the scaled read use the same range.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow,
                Ranges.U_SD1_RCONT_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusLow,
                Ranges.U_SD1_RCONT_0);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh,
                Ranges.U_SD1_RCONT_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltageMinusHigh,
                Ranges.U_SD1_RCONT_1);
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RContCurrent,
                Ranges.I_SD2_RCONT);

            // PreVoltageLPe20V is the only mains voltage point with a scaled read.
            range.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe20V,
                Ranges.U_SD1_MAINS_LPE_1);

            // The setting is checked before any device traffic, so an unmapped setting throws
            // without touching the tester.
            if (!range.ContainsKey(calibrationSetting))
            {
                throw new NotImplementedException("MeasureScaleCombined NotImplemented: " +
                                                  Enum.GetName(
                                                      typeof(Communication.Eeprom.Families
                                                          .CommonMeterCalibrationSetting),
                                                      calibrationSetting));
            }

            // Every key in this table is also in MeasureNoScale's range table. The inner call
            // therefore takes its range branch and does not throw.
            var ret = new RmsAvgResult();
            // Called for its device-side effects; the returned raw value is discarded. It runs
            // before the scaled read, so the scaled read follows a fresh raw measurement on the
            // same point.
            MeasureNoScale(calibrationSetting);

            // For example, RisoCurrent2 gets a raw read on I_SD2_RISO_2 inside MeasureNoScale,
            // then a scaled read on U_SD1_RISO_4 here.
            var result =
                ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .CheckMeasureRmsAvg(range[calibrationSetting]);
            // Both fields come from the scaled result. The discarded raw result plays no part in
            // what is returned.
            ret.Avg = result.Avg;
            ret.Rms = result.Rms;
            return ret;
        }

        /// <summary>
        /// Returns the name of the A coefficient stored for a calibration point. The Minus
        /// continuity variants have no entry and throw, as does any other unmapped setting.
        /// </summary>
        public string CoeffAName(Communication.Eeprom.Families.CommonMeterCalibrationSetting calibrationSetting)
        {
            // This table holds 34 keys. They are every key of MeasureNoScale's range table except
            // the two Minus continuity points, plus the two RcdGenerator points and the six RcdRe
            // points.
            var coefficient =
                new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, Coefficients>();
            // For example, PreVoltageLN50V is read on U_SD1_MAINS_LN_2 and gets
            // U_SD1_MAINS_LN_2_A. Its partner in CoeffBName is U_SD1_MAINS_LN_2_B.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.Battery,
                Coefficients.U_SD0_BATTERY_A);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN500V,
                Coefficients.U_SD1_MAINS_LN_3_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN50V,
                Coefficients.U_SD1_MAINS_LN_2_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe500V,
                Coefficients.U_SD1_MAINS_LPE_3_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe50V,
                Coefficients.U_SD1_MAINS_LPE_2_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe20V,
                Coefficients.U_SD1_MAINS_LPE_1_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe5V,
                Coefficients.U_SD1_MAINS_LPE_0_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe500V,
                Coefficients.U_SD1_MAINS_NPE_3_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe50V,
                Coefficients.U_SD1_MAINS_NPE_2_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe20V,
                Coefficients.U_SD1_MAINS_NPE_1_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe5V,
                Coefficients.U_SD1_MAINS_NPE_0_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ThumbTack,
                Coefficients.U_SD1_MAINS_TOUCH_A);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLN,
                Coefficients.U_SD1_LOOP_LN_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLPe,
                Coefficients.U_SD1_LOOP_LPE_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltNPe,
                Coefficients.U_SD1_LOOP_NPE_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltUp,
                Coefficients.U_SD2_LOOP_UP_A);

            // The Plus continuity points have their own PLUS coefficients, on RCONT_1 for High and
            // RCONT_0 for Low.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh,
                Coefficients.U_SD1_RCONT_1_PLUS_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow,
                Coefficients.U_SD1_RCONT_0_PLUS_A);
            // RContCurrent and RxCurrent share one coefficient, because both are read on
            // I_SD2_RCONT.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RContCurrent,
                Coefficients.I_SD2_RCONT_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RxCurrent,
                Coefficients.I_SD2_RCONT_A);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoVoltage1200V,
                Coefficients.U_SD1_RISO_4_A);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0,
                Coefficients.I_SD2_RISO_0_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1,
                Coefficients.I_SD2_RISO_1_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2,
                Coefficients.I_SD2_RISO_2_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3,
                Coefficients.I_SD2_RISO_3_A);

            // ReCurrent maps to I_SD2_RE_16kS_INT_A, while MeasureNoScale reads it on
            // I_SD2_RE_INT.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ReCurrent,
                Coefficients.I_SD2_RE_16kS_INT_A);
            // Both RCD generator points calibrate a single shared coefficient.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator5mA,
                Coefficients.GeneratorRcd_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator500mA,
                Coefficients.GeneratorRcd_A);

            // Each RcdRe point has its own coefficient, unlike the two RcdGenerator points above.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe5000,
                Coefficients.RcdRe5000_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe3333,
                Coefficients.RcdRe3333_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe1660,
                Coefficients.RcdRe1660_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe500,
                Coefficients.RcdRe500_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe166,
                Coefficients.RcdRe166_A);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe100,
                Coefficients.RcdRe100_A);

            // The check comes before the lookup. An unmapped setting therefore throws
            // NotImplementedException with the setting's name rather than KeyNotFoundException.
            if (!coefficient.ContainsKey(calibrationSetting))
            {
                throw new NotImplementedException("CoeffAName NotImplemented: " +
                                                  Enum.GetName(
                                                      typeof(Communication.Eeprom.Families
                                                          .CommonMeterCalibrationSetting),
                                                      calibrationSetting));
            }

            // The coefficient is returned as its enum member name, not its numeric value.
            return Enum.GetName(typeof(Coefficients), coefficient[calibrationSetting]);
        }

        /// <summary>
        /// The B-coefficient counterpart of CoeffAName. It uses the same keys and the same
        /// NotImplementedException rule for unmapped settings.
        /// </summary>
        public string CoeffBName(Communication.Eeprom.Families.CommonMeterCalibrationSetting calibrationSetting)
        {
            // This table also holds 34 entries. A key added to only one of the two tables makes
            // CoeffAName and CoeffBName disagree on which points throw.
            var coefficient =
                new Dictionary<Communication.Eeprom.Families.CommonMeterCalibrationSetting, Coefficients>();
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.Battery,
                Coefficients.U_SD0_BATTERY_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN500V,
                Coefficients.U_SD1_MAINS_LN_3_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLN50V,
                Coefficients.U_SD1_MAINS_LN_2_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe500V,
                Coefficients.U_SD1_MAINS_LPE_3_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe50V,
                Coefficients.U_SD1_MAINS_LPE_2_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe20V,
                Coefficients.U_SD1_MAINS_LPE_1_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageLPe5V,
                Coefficients.U_SD1_MAINS_LPE_0_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe500V,
                Coefficients.U_SD1_MAINS_NPE_3_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe50V,
                Coefficients.U_SD1_MAINS_NPE_2_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe20V,
                Coefficients.U_SD1_MAINS_NPE_1_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.PreVoltageNPe5V,
                Coefficients.U_SD1_MAINS_NPE_0_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ThumbTack,
                Coefficients.U_SD1_MAINS_TOUCH_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLN,
                Coefficients.U_SD1_LOOP_LN_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltLPe,
                Coefficients.U_SD1_LOOP_LPE_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltNPe,
                Coefficients.U_SD1_LOOP_NPE_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.LoopVoltUp,
                Coefficients.U_SD2_LOOP_UP_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusHigh,
                Coefficients.U_SD1_RCONT_1_PLUS_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcontVoltagePlusLow,
                Coefficients.U_SD1_RCONT_0_PLUS_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RContCurrent,
                Coefficients.I_SD2_RCONT_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RxCurrent,
                Coefficients.I_SD2_RCONT_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoVoltage1200V,
                Coefficients.U_SD1_RISO_4_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent0,
                Coefficients.I_SD2_RISO_0_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent1,
                Coefficients.I_SD2_RISO_1_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent2,
                Coefficients.I_SD2_RISO_2_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RisoCurrent3,
                Coefficients.I_SD2_RISO_3_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.ReCurrent,
                Coefficients.I_SD2_RE_16kS_INT_B);
            // The two RCD generator points share one B coefficient as well.
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator5mA,
                Coefficients.GeneratorRcd_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdGenerator500mA,
                Coefficients.GeneratorRcd_B);

            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe5000,
                Coefficients.RcdRe5000_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe3333,
                Coefficients.RcdRe3333_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe1660,
                Coefficients.RcdRe1660_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe500,
                Coefficients.RcdRe500_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe166,
                Coefficients.RcdRe166_B);
            coefficient.Add(Communication.Eeprom.Families.CommonMeterCalibrationSetting.RcdRe100,
                Coefficients.RcdRe100_B);

            if (!coefficient.ContainsKey(calibrationSetting))
            {
                throw new NotImplementedException("CoeffBName NotImplemented: " +
                                                  Enum.GetName(
                                                      typeof(Communication.Eeprom.Families
                                                          .CommonMeterCalibrationSetting),
                                                      calibrationSetting));
            }

            // For example, Battery returns the text U_SD0_BATTERY_B.
            return Enum.GetName(typeof(Coefficients), coefficient[calibrationSetting]);
        }

        /// <summary>
        /// Fixed start address of the calibration time record for this model.
        /// </summary>
        public ushort GetCalibrationTimeStartAddress()
        {
            return 490;
        }

        /// <summary>
        /// The counter list comes straight from the controller's GetServiceCounters.
        /// </summary>
        public List<ServiceCountersContainer> ServiceCountersGet()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetServiceCounters();
        }

        /// <summary>
        /// The voltage and the time pass through unchanged. StartVoltageConverterMeasure below
        /// takes the same pair of arguments.
        /// </summary>
        public RisoMeasure GetRisoMeasurement(double risoVolatege, ushort time)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRisoMeasurement(risoVolatege, time);
        }

        public RcontRbeepMeasure GetRcontMeasurement()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRcontMeasurement();
        }

        /// <summary>
        /// Nothing is returned. The effect of the call is entirely on the controller side.
        /// </summary>
        public void GetAutoZero()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetAutoZero();
        }

        /// <summary>
        /// The voltage passes through unchanged. StartRe3PMeasurement below also takes a flag for
        /// 60 Hz.
        /// </summary>
        public ReMeasure GetRe3PMeasurement(double re3PVoltage)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRe3PMeasurement(re3PVoltage);
        }

        /// <summary>
        /// The measurement point is passed to the controller, which chooses which loop reading to
        /// return.
        /// </summary>
        public LoopMeasure GetLoopMeasurement(MeasurementPoints measurePoint)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetLoopMeasurement(measurePoint);
        }

        public Status StartVoltageConverterMeasure(double risoVolatege, ushort time)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .StartVoltageConverterMeasure(risoVolatege, time);
        }

        /// <summary>
        /// The current and multiplier are passed unchanged to the controller's GetRcdTAMeasurement.
        /// Unlike the second RcdGeneratorTest overload, no correction factor is applied here.
        /// </summary>
        public RcdTAMeasure GetRcdTaMeasurement(double rcdCurrnet, double multiplier)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRcdTAMeasurement(rcdCurrnet, multiplier);
        }

        public RcdIAMeasure GetRcdIaMeasurement(double rcdCurrnet, bool Ia)
        {
            return null;
        }

        /// <summary>
        /// The call goes to the controller's GetRcdReMeasurement with the current as its only
        /// argument.
        /// </summary>
        public RcdReMeasure GetRcdReUbMeasurement(double rcdCurrnet)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRcdReMeasurement(rcdCurrnet);
        }

        /// <summary>
        /// The voltage pre-measurement is read from the controller's GetVoltagePreMeasurement.
        /// </summary>
        public PreUMeasure GetVoltagePremesaure()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetVoltagePreMeasurement();
        }

        public PreRbeepMeasure GetRbeepPremeasure()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetRbeepPremeasure();
        }

        /// <summary>
        /// The insulation voltage is passed unchanged to the controller's pre-measurement call.
        /// </summary>
        public PreRisoMeasure GetPreRisoMeasure(double risoVoltage)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetPreRisoMeasure(risoVoltage);
        }

        public PrePhaseDirectionMeasure GetPhaseDirectionMeasurement()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetPhaseDirectionMeasurement();
        }

        /// <summary>
        /// Both the voltage and the 60 Hz flag go to the controller as given, and the controller's
        /// Status is returned.
        /// </summary>
        public Status StartRe3PMeasurement(double re3PVoltage, bool frequency60Hz)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .StartRe3PMeasurement(re3PVoltage, frequency60Hz);
        }

        /// <summary>
        /// The bank and cell numbers go to the controller unchanged. GetLastBusyCellForBank below
        /// takes the same bank number.
        /// </summary>
        public MeasureMemoryResultContainer ReadMeasureMemoryPage(byte bank, byte cell)
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .ReadMeasureMemoryPage(bank, cell);
        }

        /// <summary>
        /// Any Realizer derived from the EEPROM device controller works here, which is a wider set
        /// than the MPI506 casts elsewhere in this class accept.
        /// </summary>
        public byte GetLastBusyCellForBank(byte bank)
        {
            // Cast to the base EEPROM controller type, which is all the bank lookup needs.
            return ((EepromDeviceSerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetLastBusyCellForBank(bank);
        }

        /// <summary>
        /// The path goes unchanged to the controller's UpdateProcess. UpdateProgress reads that
        /// same controller's progress value.
        /// </summary>
        public void UpdateProcess(string path)
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .UpdateProcess(path);
        }

        /// <summary>
        /// Returning to idle is done by entering user mode.
        /// </summary>
        public void ResetToIdle()
        {
            ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .EnterUserMode();
        }

        /// <summary>
        /// The adapter states come from the controller as a dictionary keyed by AdapterCode.
        /// </summary>
        public Dictionary<AdapterCode, AdapterStates> GetAdapters()
        {
            return ((MPI506SerialController<MPI506SerialPortCommunication<MPI506FrameBuilder>, MPI506FrameBuilder>)Realizer)
                .GetAdapters();
        }
    }
}
