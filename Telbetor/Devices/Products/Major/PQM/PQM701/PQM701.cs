/*
 * Wraps a PQM-701 power-quality meter behind the shared product interfaces by forwarding each call
 * to the Realizer controller and reshaping what it returns. Discovery, PIN, connection,
 * coefficient, status and serial-port calls are mostly passed straight through. Measurement,
 * harmonic and phase reads follow one pattern: call a Realizer read method, then copy fields from
 * the Realizer property with the matching phase name into a result object. Configuration points
 * are edited through Realizer.ActualConfigurationPoint and written back with
 * SaveConfigurationPoint. The m_calibrationChannel field carries state between calls:
 * SetCalibrationChannel sets it, MeasureCalibrationParameter reads it and voltage or battery
 * measurements reset it.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Communication.Transports;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.Enums;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700;
using Telbetor.Devices.Products.Communication.PQM.Interfaces;
using Telbetor.Devices.Products.Enums;
using Telbetor.Devices.Products.Major.PQM.PQM701;
using Telbetor.Devices.Products.Properties;

namespace Telbetor.Devices.Products.Major.PQM.PQM701
{
    /// <summary>
    ///PQM-701 device
    /// </summary>
    [ComponentDataStoragePlace("PQM701")]
    public partial class PQM701:Product<PQM701SerialController>,
        IDiscoverableDeviceController,
        IAuthorisation,
        IMeasurementOperation,
        ICoefficientMemoryOperation,
        ICalibrationOperation,
        IPQM700CalibrationOperation,
        ICheckSupply,
        IOutPuts,
        IStatus,
        IUncertaintyOfMeasurement,
        IAccess

    {
        public override int DeviceSystemId => 18;

		public override string Name => Telbetor.Devices.Products.Major.Properties.Resources.PQM701;

        //IDiscoverableDeviceController Version
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            // Discovery calls return the Realizer's results unchanged, with no extra checks or
            // conversion.
            return Realizer.ObtainDeviceDiscoveryParametersInBackground();
        }
        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return Realizer.ObtainDeviceDiscoveryParameters();
        }
        public string ObtainDeviceName()
        {
            return Realizer.ObtainDeviceName();
        }
        //IDiscoverableDeviceController Version

        //IAutorisation
        public void EnterDefaultPin()
        {
            // Sends PIN 0, the same value EnterPin produces for the three bytes '0','0','0'.
            Realizer.EnterPIN(0);
        }
        public void EnterPin(byte[] pinNumber)
        {
            // Treats the first three bytes as ASCII digits, where 0x30 is '0', and builds a
            // three-digit number from them; the bytes "472" (0x34, 0x37, 0x32) give 4*100 + 7*10 +
            // 2 = 472. The array must hold at least three bytes, and bytes after the third are
            // ignored.
            Realizer.EnterPIN((pinNumber[0] - 0x30) * 100 + (pinNumber[1] - 0x30) * 10 + (pinNumber[2] - 0x30));
        }
        public void EnterCalibration()
        {
            Realizer.EnterCalibration();
        }
        public void CloseConnection()
        {
            Realizer.CloseConnection();
        }
        public void RestartConnection()
        {
            Realizer.RestartConnection();
        }
        //IAutorisation

        //IMeasurementOperation
        public PQMMeasurementResult GetMeasure(PhaseConnectorsEnum phaseConnectors)
        {
            // Builds one result from two device reads: the system-wide frame for frequency and the
            // selected phase's frame for the voltage, current and factor values.
            PQMMeasurementResult result = new PQMMeasurementResult();
            // The system frame is read before the phase is checked, so an invalid phase value
            // still performs this read before the default case throws.
            Realizer.ReadAllSystemActual();
            result.Frequency = Realizer.AllSystemActuall.Freuqency;
            switch (phaseConnectors)
            {
                case PhaseConnectorsEnum.L1:
                    {
                        // The phase read is called immediately before the copy, so the six values
                        // come from the matching PhaseActual property after that read. The other
                        // three cases repeat this for their own phase.
                        Realizer.ReadPhaseL1();
                        result.Urms = Realizer.PhaseActualL1.Urms;
                        result.Udc = Realizer.PhaseActualL1.Udc;
                        result.Irms = Realizer.PhaseActualL1.Irms;
                        result.K = Realizer.PhaseActualL1.K;
                        result.KU = Realizer.PhaseActualL1.KU;
                        result.KI = Realizer.PhaseActualL1.KI;
                    }
                    break;
                case PhaseConnectorsEnum.L2:
                    {
                        Realizer.ReadPhaseL2();
                        result.Urms = Realizer.PhaseActualL2.Urms;
                        result.Udc = Realizer.PhaseActualL2.Udc;
                        result.Irms = Realizer.PhaseActualL2.Irms;
                        result.K = Realizer.PhaseActualL2.K;
                        result.KU = Realizer.PhaseActualL2.KU;
                        result.KI = Realizer.PhaseActualL2.KI;
                    }
                    break;
                case PhaseConnectorsEnum.L3:
                    {
                        Realizer.ReadPhaseL3();
                        result.Urms = Realizer.PhaseActualL3.Urms;
                        result.Udc = Realizer.PhaseActualL3.Udc;
                        result.Irms = Realizer.PhaseActualL3.Irms;
                        result.K = Realizer.PhaseActualL3.K;
                        result.KU = Realizer.PhaseActualL3.KU;
                        result.KI = Realizer.PhaseActualL3.KI;
                    }
                    break;
                case PhaseConnectorsEnum.LNPe:
                    {
                        Realizer.ReadPhaseNPe();
                        result.Urms = Realizer.PhaseActualNPE.Urms;
                        result.Udc = Realizer.PhaseActualNPE.Udc;
                        result.Irms = Realizer.PhaseActualNPE.Irms;
                        result.K = Realizer.PhaseActualNPE.K;
                        result.KU = Realizer.PhaseActualNPE.KU;
                        result.KI = Realizer.PhaseActualNPE.KI;
                    }
                    break;
                default:
                    // Any value other than the four phase connectors ends here, and no phase read
                    // is made.
                    throw new ArgumentOutOfRangeException("Incorrect PhaseConnectorsEnum");
            }
            return result;
        }
        //IMeasurementOperation

        //ICoefficientMemoryOperation
        /// <summary>
        /// Configuration point setup
        /// </summary>
        public void SetConfigurationPoint(float Un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType)
        {
            // Works only on configuration point 1. It loads the point, sets the voltage and fixed
            // point, mains and N-PE values, calls ChangeConfigurationPoint(1), then fills in
            // frequency and clamps before saving.
            Realizer.LoadConfigurationPoint(1);
            Realizer.ActualConfigurationPoint.Un = Un;
            Realizer.ActualConfigurationPoint.NumberCalibrationPoint = 1;
            Realizer.ActualConfigurationPoint.MainsType = 3;
            Realizer.ActualConfigurationPoint.VoltageInN_Pe = true;
            // Fn and the clamp fields are assigned after this call, so SaveConfigurationPoint is
            // the only call that comes after them.
            Realizer.ChangeConfigurationPoint(1);
            // 50 Hz maps to device code 0 and 60 Hz to 1. Any other value throws after the earlier
            // fields have been assigned and ChangeConfigurationPoint has been called, and before
            // SaveConfigurationPoint runs.
            switch (frequency)
            {
                case FrequencyTypeEnum._50Hz:
                    Realizer.ActualConfigurationPoint.Fn = 0;
                    break;
                case FrequencyTypeEnum._60Hz:
                    Realizer.ActualConfigurationPoint.Fn = 1;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(Resources.E_WrongClampsSettings);
            }
            // One clamp type is applied to all four current inputs. The device codes are NoClamps
            // 0, F1 1, C4 2, C5 3 and C6 4, so F1 is not numbered after C6. Any other value throws
            // before the save.
            switch (clampsType)
            {
                case ClampsTypeEnum.NoClamps:
                    {
                        Realizer.ActualConfigurationPoint.ClampsTypeI1 = 0;
                        Realizer.ActualConfigurationPoint.ClampsTypeI2 = 0;
                        Realizer.ActualConfigurationPoint.ClampsTypeI3 = 0;
                        Realizer.ActualConfigurationPoint.ClampsTypeIN = 0;
                    }
                    break;
                case ClampsTypeEnum.C4:
                    {
                        Realizer.ActualConfigurationPoint.ClampsTypeI1 = 2;
                        Realizer.ActualConfigurationPoint.ClampsTypeI2 = 2;
                        Realizer.ActualConfigurationPoint.ClampsTypeI3 = 2;
                        Realizer.ActualConfigurationPoint.ClampsTypeIN = 2;
                    }
                    break;
                case ClampsTypeEnum.C5:
                    {
                        Realizer.ActualConfigurationPoint.ClampsTypeI1 = 3;
                        Realizer.ActualConfigurationPoint.ClampsTypeI2 = 3;
                        Realizer.ActualConfigurationPoint.ClampsTypeI3 = 3;
                        Realizer.ActualConfigurationPoint.ClampsTypeIN = 3;
                    }
                    break;
                case ClampsTypeEnum.C6:
                    {
                        Realizer.ActualConfigurationPoint.ClampsTypeI1 = 4;
                        Realizer.ActualConfigurationPoint.ClampsTypeI2 = 4;
                        Realizer.ActualConfigurationPoint.ClampsTypeI3 = 4;
                        Realizer.ActualConfigurationPoint.ClampsTypeIN = 4;
                    }
                    break;
                case ClampsTypeEnum.F1:
                    {
                        Realizer.ActualConfigurationPoint.ClampsTypeI1 = 1;
                        Realizer.ActualConfigurationPoint.ClampsTypeI2 = 1;
                        Realizer.ActualConfigurationPoint.ClampsTypeI3 = 1;
                        Realizer.ActualConfigurationPoint.ClampsTypeIN = 1;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(Resources.E_WrongClampsSettings);
            }
            // Saving comes last, so both switches must succeed before the edited point is saved.
            Realizer.SaveConfigurationPoint();
        }
        public byte[] LoadCoefficients()
        {
            var result = Realizer.LoadCoefficients();
            // An empty reply is reported as an incorrect answer. Any non-empty array is returned
            // as received, with no length check.
            if (result.Length == 0)
            {
                throw new AnswerIncorrectException(this);
            }
            return result;
        }
        public void WriteCoefficients(byte[] coefficients)
        {
            Realizer.WriteCoefficients(coefficients);
        }
        public ushort GetMemoryLocation(string parameterName)
        {
            return Realizer.GetMemoryLocation(parameterName);
        }
        public bool TryGetMemoryLocation(string parameterName, out ushort location)
        {
            // Reads the Realizer's parameter dictionary directly, so an unknown name returns
            // false.
            return Realizer.DeviceParameterMemoryLocation.TryGetValue(parameterName, out location);
        }
        //ICoefficientMemoryOperation


        //ICalibration
        public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder)
        {
            // The index is cast and stored before it is checked, so even a channel this method
            // does not send to the device replaces the stored state that
            // MeasureCalibrationParameter reads.
            m_calibrationChannel = (CalibrationChannelEnum)calibrationChannelDecoder.Index;
            bool myChanelExist = false;
            byte clampCode;
            switch (m_calibrationChannel)
            {
                case CalibrationChannelEnum.HardClamps:
                    {
                        clampCode = (byte)((char)CalibrationShortClampCodeEnum.CalibrationShortClampCode);
                        myChanelExist = true;
                    }
                    break;
                case CalibrationChannelEnum.FlexClamps:
                    {
                        clampCode = (byte)((char)CalibrationShortClampCodeEnum.CalibrationShortClampCodeF);
                        myChanelExist = true;
                    }
                    break;
                default:
                    {
                        myChanelExist = false;
                        clampCode = 0;
                    }
                    break;
            }
            // Only HardClamps and FlexClamps send a clamp code to the device. Any other channel
            // changes only m_calibrationChannel.
            if (myChanelExist)
            {
                Realizer.SetCalibrationChannel(clampCode);
            }
        }
        /// <summary>
        /// Maps a measure channel to a calibration code and asks the Realizer for one float
        /// reading. Battery and voltage channels also reset m_calibrationChannel, so after
        /// measuring one of them the current channels lose the hard-clamp offset until
        /// SetCalibrationChannel is called again.
        /// </summary>
        public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel)
        {
            byte channel;
            switch (measureChannel)
            {
                case MeasureChannelEnum.Batt:
                    {
                        channel = (byte)((char)CalibrationEnum.Batt);
                        // Reset to SwitchOffOffsetVoltage. The same reset happens in each voltage
                        // case below.
                        m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
                    }
                    break;
                case MeasureChannelEnum.VoltageL1:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_1);
                        m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
                    }
                    break;
                case MeasureChannelEnum.VoltageL2:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_2);
                        m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
                    }
                    break;
                case MeasureChannelEnum.VoltageL3:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_3);
                        m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
                    }
                    break;
                case MeasureChannelEnum.VoltageNPe:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_N);
                        m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
                    }
                    break;
                case MeasureChannelEnum.CurrentL1:
                    {
                        // Current channels leave m_calibrationChannel unchanged, so a HardClamps
                        // setting made earlier still applies to them.
                        channel = (byte)((char)CalibrationEnum.Current_1);
                    }
                    break;
                case MeasureChannelEnum.CurrentL2:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_2);
                    }
                    break;
                case MeasureChannelEnum.CurrentL3:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_3);
                    }
                    break;
                case MeasureChannelEnum.CurrentN:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_N); 
                    }
                    break;
                default:
                    // Any value not listed above throws before the device is queried.
                    throw new ArgumentOutOfRangeException(Resources.E_WrongParamater);
            }
            // Only current channels can reach this branch with HardClamps still set. For example,
            // SetCalibrationChannel(HardClamps) followed by CurrentL2 sends the Current_2 code
            // plus 4, while FlexClamps sends the plain Current_2 code.
            if (m_calibrationChannel == CalibrationChannelEnum.HardClamps)
            {
                channel += 4;
            }
            return Realizer.MeasureCalibrationParameters(channel);
        }

        public List<MeasureChannelEnum> GetListMeasureChannels()
        {
            List<MeasureChannelEnum> list = new List<MeasureChannelEnum>();
            // Enum.GetValues returns the declared values sorted by their underlying value, so the
            // list follows that order rather than the order they are declared in.
            foreach(MeasureChannelEnum channel in Enum.GetValues(typeof(MeasureChannelEnum)))
            {
                list.Add(channel);
            }
            return list;
        }
        public bool ExistsPpSupplyType()
        {
            string serialNumber =  Realizer.ObtainSerialNumber();
            // A serial number starting with "96" returns false, and any other returns true. The
            // number must have at least two characters for these index reads.
            if (serialNumber[0] == '9' && serialNumber[1] == '6')
            {
                return false;
            }
            return true;
        }
        //ICalibration

        //IPQMCalibration
        public float MeasureCMRR(MeasureChannelEnum measureChannel)
        {
            // Only the four voltage channels have CMRR codes. Current and battery channels throw.
            // Unlike MeasureCalibrationParameter, this neither reads nor changes
            // m_calibrationChannel, so no clamp offset is added.
            byte channel;
            switch (measureChannel)
            {
                case MeasureChannelEnum.VoltageL1:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_1CMRR);
                    }
                    break;
                case MeasureChannelEnum.VoltageL2:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_2CMRR);
                    }
                    break;
                case MeasureChannelEnum.VoltageL3:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_3CMRR);
                    }
                    break;
                case MeasureChannelEnum.VoltageNPe:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_NCMRR);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(Resources.E_WrongParamater);
            }
            return Realizer.MeasureCalibrationParameters(channel);
        }
        public float MeasureOffset(MeasureChannelEnum measureChannel)
        {
            // Covers voltage and current channels but not the battery, which falls to the
            // exception. The stored calibration channel is not used here either.
            byte channel;
            switch (measureChannel)
            {
                case MeasureChannelEnum.VoltageL1:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_1Offset);
                    }
                    break;
                case MeasureChannelEnum.VoltageL2:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_2Offset);
                    }
                    break;
                case MeasureChannelEnum.VoltageL3:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_3Offset);
                    }
                    break;
                case MeasureChannelEnum.VoltageNPe:
                    {
                        channel = (byte)((char)CalibrationEnum.Voltage_NOffset);
                    }
                    break;
                case MeasureChannelEnum.CurrentL1:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_1Offset);
                    }
                    break;
                case MeasureChannelEnum.CurrentL2:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_2Offset);
                    }
                    break;
                case MeasureChannelEnum.CurrentL3:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_3Offset);
                    }
                    break;
                case MeasureChannelEnum.CurrentN:
                    {
                        channel = (byte)((char)CalibrationEnum.Current_NOffset);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(Resources.E_WrongParamater);
            }
            return Realizer.MeasureCalibrationParameters(channel);
        }
        //IPQMCalibration

        //IConfiguration
        public ConfigurationPoint GetConfigurationPoint(byte PointNumber)
        {
            // Loads the requested point into ActualConfigurationPoint, which this method then
            // reads several times.
            Realizer.LoadConfigurationPoint(PointNumber);
            byte[] configPointFrame = Realizer.ActualConfigurationPoint.ChangeFrame();
            // The result is first built from the raw frame, and then most of its fields are
            // overwritten with the values decoded by the Realizer.
            ConfigurationPoint configurationPoint = new ConfigurationPoint(configPointFrame);
            // Raw device codes are cast straight to enums; clamp codes follow the device numbering
            // used in SetConfigurationPoint, which is the enum order.
            configurationPoint.ClampsTypeI1 = (ClampsTypeEnum)Realizer.ActualConfigurationPoint.ClampsTypeI1;
            configurationPoint.ClampsTypeI2 = (ClampsTypeEnum)Realizer.ActualConfigurationPoint.ClampsTypeI2;
            configurationPoint.ClampsTypeI3 = (ClampsTypeEnum)Realizer.ActualConfigurationPoint.ClampsTypeI3;
            configurationPoint.ClampsTypeIN = (ClampsTypeEnum)Realizer.ActualConfigurationPoint.ClampsTypeIN;
            // These casts do not validate anything, so a device code with no matching member
            // becomes an unnamed enum value instead of failing.
            configurationPoint.Frequency = (FrequencyTypeEnum)Realizer.ActualConfigurationPoint.Fn;
            configurationPoint.MainsType = (Mains)Realizer.ActualConfigurationPoint.MainsType;
            configurationPoint.PointName = new byte[Realizer.ActualConfigurationPoint.Name.Length];
            // Each character of the name becomes one byte holding the character's low 8 bits.
            // SetConfigurationPoint(ConfigurationPoint) turns the bytes back into characters.
            for (int i = 0; i < Realizer.ActualConfigurationPoint.Name.Length; i++)
            {
                configurationPoint.PointName[i] = (byte)Realizer.ActualConfigurationPoint.Name[i];
            }
            configurationPoint.PointNumber = Realizer.ActualConfigurationPoint.NumberCalibrationPoint;
            configurationPoint.Voltage = Realizer.ActualConfigurationPoint.Un;
            configurationPoint.VoltageNPe = Realizer.ActualConfigurationPoint.VoltageInN_Pe;
            // Always reported as 50 harmonics, whatever the device frame holds.
            configurationPoint.HarmonicCount = HarmonicCountEnum.Count50;
            return configurationPoint;
        }
        //IMeasurementOperation
        public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // Each holder starts from a zero-filled 200-byte buffer with a count of 50. The phase
            // case then replaces the Table of the q, p, angle and amplitude holders with the data
            // just read.
            Harmonic activePower = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic reactivePower = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic q = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic p = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic uiAng = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic iAng = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic uAng = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic iAmp = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            Harmonic uAmp = new Harmonic(new byte[200], HarmonicCountEnum.Count50);
            // Only the selected phase is read. Any other value throws after the holders are
            // created and before any device read.
            switch (phase)
            {
                case PhaseConnectorsEnum.L1:
                    {
                        Realizer.ReadHarmonicL1();
                        q.Table = Realizer.HarmonicL1.Q;
                        p.Table = Realizer.HarmonicL1.P;
                        uiAng.Table = Realizer.HarmonicL1.UIAngle;
                        iAng.Table = Realizer.HarmonicL1.IAngle;
                        uAng.Table = Realizer.HarmonicL1.UAngle;
                        iAmp.Table = Realizer.HarmonicL1.IAmp;
                        uAmp.Table = Realizer.HarmonicL1.UAmp;
                    }
                    break;
                case PhaseConnectorsEnum.L2:
                    {
                        Realizer.ReadHarmonicL2();
                        q.Table = Realizer.HarmonicL2.Q;
                        p.Table = Realizer.HarmonicL2.P;
                        uiAng.Table = Realizer.HarmonicL2.UIAngle;
                        iAng.Table = Realizer.HarmonicL2.IAngle;
                        uAng.Table = Realizer.HarmonicL2.UAngle;
                        iAmp.Table = Realizer.HarmonicL2.IAmp;
                        uAmp.Table = Realizer.HarmonicL2.UAmp;
                    }
                    break;
                case PhaseConnectorsEnum.L3:
                    {
                        Realizer.ReadHarmonicL3();
                        q.Table = Realizer.HarmonicL3.Q;
                        p.Table = Realizer.HarmonicL3.P;
                        uiAng.Table = Realizer.HarmonicL3.UIAngle;
                        iAng.Table = Realizer.HarmonicL3.IAngle;
                        uAng.Table = Realizer.HarmonicL3.UAngle;
                        iAmp.Table = Realizer.HarmonicL3.IAmp;
                        uAmp.Table = Realizer.HarmonicL3.UAmp;
                    }
                    break;
                case PhaseConnectorsEnum.LNPe:
                    {
                        Realizer.ReadHarmonicNPe();
                        q.Table = Realizer.HarmonicNPe.Q;
                        p.Table = Realizer.HarmonicNPe.P;
                        uiAng.Table = Realizer.HarmonicNPe.UIAngle;
                        iAng.Table = Realizer.HarmonicNPe.IAngle;
                        uAng.Table = Realizer.HarmonicNPe.UAngle;
                        iAmp.Table = Realizer.HarmonicNPe.IAmp;
                        uAmp.Table = Realizer.HarmonicNPe.UAmp;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Incorrect PhaseConnectorsEnum");
            }
            return new ReadHarmonicsResult(activePower, reactivePower, q, p, uiAng, iAng, uAng, iAmp, uAmp);
        }
        public ReadPhasesResult ReadPhases(bool phaseL1En, bool phaseL2En, bool phaseL3En, bool phaseNPeEn, bool aggregate)
        {
            // Phases that are not enabled are never read and stay null in the result.
            Phase resultL1Phase = null;
            Phase resultL2Phase = null;
            Phase resultL3Phase = null;
            Phase resultNPeEhase = null;
            if (phaseL1En == true)
            {
                Realizer.ReadPhaseL1();
                resultL1Phase = ConvertPhase(Realizer.PhaseActualL1);
            }
            if (phaseL2En == true)
            {
                Realizer.ReadPhaseL2();
                resultL2Phase = ConvertPhase(Realizer.PhaseActualL2);
            }
            if (phaseL3En == true)
            {
                Realizer.ReadPhaseL3();
                resultL3Phase = ConvertPhase(Realizer.PhaseActualL3);
            }
            if (phaseNPeEn == true)
            {
                Realizer.ReadPhaseNPe();
                resultNPeEhase = ConvertPhase(Realizer.PhaseActualNPE);
            }
            TotalPhase totalPhase = new TotalPhase();
            // The totals take D and Dpf from L1 only. When L1 is not enabled they keep
            // TotalPhase's default values.
            if (resultL1Phase != null)
            {
                totalPhase.D = resultL1Phase.D;
                totalPhase.Dpf = resultL1Phase.Dpf;
            }
            // The frequency comes from the system-wide frame, which is read here.
            Realizer.ReadAllSystemActual();
            totalPhase.F = Realizer.AllSystemActuall.Freuqency;//запись значений частоты в структуру TotalPhase, полученной с устройства
            return new ReadPhasesResult(resultL1Phase, resultL2Phase, resultL3Phase, resultNPeEhase, totalPhase);
        }
        /// <summary>
        /// Configuration point setup
        /// </summary>
        public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
        {
            // Writes straight into ActualConfigurationPoint without loading a point first. Any
            // field not assigned here keeps whatever the last load or edit left there.
            Realizer.ActualConfigurationPoint.ClampsTypeI1 = (byte)configurationPoint.ClampsTypeI1;
            Realizer.ActualConfigurationPoint.ClampsTypeI2 = (byte)configurationPoint.ClampsTypeI2;
            Realizer.ActualConfigurationPoint.ClampsTypeI3 = (byte)configurationPoint.ClampsTypeI3;
            Realizer.ActualConfigurationPoint.ClampsTypeIN = (byte)configurationPoint.ClampsTypeIN;
            Realizer.ActualConfigurationPoint.Fn = (byte)configurationPoint.Frequency;
            // The name is cleared and then rebuilt one character per byte, each byte 0–255
            // becoming the char with that code. PointName must not be null.
            Realizer.ActualConfigurationPoint.Name = string.Empty;
            for (int i = 0; i < configurationPoint.PointName.Length; i++)
            {
                Realizer.ActualConfigurationPoint.Name += (char)configurationPoint.PointName[i];
            }
            Realizer.ActualConfigurationPoint.MainsType = (byte)configurationPoint.MainsType;
            Realizer.ActualConfigurationPoint.NumberCalibrationPoint = configurationPoint.PointNumber;
            Realizer.ActualConfigurationPoint.Un = configurationPoint.Voltage;
            Realizer.ActualConfigurationPoint.VoltageInN_Pe = configurationPoint.VoltageNPe;
            // Nothing is saved until every field has been assigned.
            Realizer.SaveConfigurationPoint();
        }
        public void ControlRegistrationState(byte PointNumber, RegistrationStateEnum state)
        {
            Realizer.ChangeConfigurationPoint(PointNumber);
        }
        //IConfiguration
        public CheckSupplyResult CheckSupply()
        {
            return Realizer.CheckSupply();
        }
        public Status GetStatus()
        {
            // Reads the meter state once and maps its fields into the shared Status type. Power is
            // true only when VoltageType is 1, and the serial number is turned into a string.
            var status = Realizer.CheckPqmState();
            return new Status
            {
                StateNumeric = status.MeterState,
                Point = status.ActivePointNumber,
                FreeMemory = status.FreeMemory,
                Events = status.NumberHiddenPoint,
                PowerVoltage = status.SupplyVoltage,
                Power = status.VoltageType == 1,
                Charger = status.ChargingState,
                Temperature = status.Temperature,
                SerialNumber = status.SerialNumber.ToString()
            };
        }
        public void SetOutputPqToOutputMeter(bool state)
        {
        }
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Delegates to the static PQM-701 uncertainty routine, passing the value and function
            // unchanged.
            return UncertaintyOfMeasurement.UncertaintyPQM701(measurmentValue, measurementFunction);
        }

        //приватные методы 
        private Phase ConvertPhase(PQM701PhaseActual phase701)
        {
            // Renames the device phase fields to the shared names: CosinusFi to Dpf, K to Kfactor,
            // TangensFi to Tg, and the f and r THD values for voltage and current.
            return new Phase
            {
                Dpf = phase701.CosinusFi,
                Irms = phase701.Irms,
                Kfactor = phase701.K,
                P = phase701.P,
                Pf = phase701.PF,
                Q = phase701.Q,
                S = phase701.S,
                Tg = phase701.TangensFi,
                UthdF = phase701.THDfVoltage,
                UthdR = phase701.THDrVoltage,
                IthdF = phase701.THDfCurrent,
                IthdR = phase701.THDrCurrent,
                Udc = phase701.Udc,
                Urms = phase701.Urms,
            };
        }
        //приватные поля
        #region Private fields
        private CalibrationChannelEnum m_calibrationChannel = CalibrationChannelEnum.SwitchOffOffsetVoltage;
        #endregion
		/// <summary>
		/// Open and Close use the Realizer's SerialPort directly and return its result unchanged.
		/// </summary>
		public bool Open()
		{
			return Realizer.SerialPort.Open();
		}
		
		public bool Close()
		{
			return Realizer.SerialPort.Close();
		}		

		/// <summary>
		/// Serial-port setup goes through the Realizer itself rather than through its SerialPort.
		/// </summary>
		public bool InitializeSerialPort()
		{						
			return Realizer.InitializeSerialPort();
		}
	}
}
