/*
 * Exposes the PQM750 meter through the device interfaces, with nearly every member forwarding to
 * the Realizer from Product<PQM750SerialController>. It keeps the members shared with the PQM707
 * wrapper: discovery, PIN, calibration, coefficient memory, configuration points, phase reads and
 * status. It adds reads of frequency bands, AC current, temperatures, digital inputs and supply
 * voltages, writes to numbered basic and misc configuration points, a background controller test
 * and MAC address writing. GetMeasure and the three-argument SetConfigurationPoint hold the only
 * data handling, and they behave as in the PQM707 wrapper. No state is kept in this class.
 */
using System;
using System.Collections.Generic;
using Telbetor.ComponentModel;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM750;
using Telbetor.Devices.Products.Communication.PQM.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.PQM.PQM750
{
    /// <summary>
    /// Обертка над прибором
    /// </summary>
    [ComponentDataStoragePlace("PQM750")]
    public class PQM750 : Product<PQM750SerialController>,
        IDiscoverableDeviceController,
        IAuthorisation,
        ICoefficientMemoryOperation,
        ICalibrationOperation,
        IMeasurementOperation,
        IAccessories,
        IOutPuts,
        IStatus,
        IUncertaintyOfMeasurement,
        IControllerTestability,
        ISetMacAddress
    {
        /// <summary>
        /// Fixed DeviceSystemId for this class; the PQM707 wrapper returns 48.
        /// </summary>
        public override int DeviceSystemId
        {
            get { return 142; }
        }

        public override string Name
        {
            get { return Resources.PQM750; }
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters()
        {
            return Realizer.ObtainDeviceDiscoveryParameters();
        }

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground()
        {
            return Realizer.ObtainDeviceDiscoveryParametersInBackground();
        }

        public string ObtainDeviceName()
        {
            return Realizer.ObtainDeviceName();
        }

        public void EnterDefaultPin()
        {
            // The default PIN "0000" goes as eight bytes, each digit followed by 0x00: the length
            // the enter-PIN frame of this model carries (the PQM707 default is three bytes).
            Realizer.EnterPin(new byte[] { 0x30, 0x00, 0x30, 0x00, 0x30, 0x00, 0x30, 0x00 });
        }

        public void EnterPin(byte[] pinNumber)
        {
            Realizer.EnterPin(pinNumber);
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
        }

        public byte[] LoadCoefficients()
        {
            return Realizer.LoadCoefficients();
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
            return Realizer.TryGetMemoryLocation(parameterName, out location);
        }

        public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder)
        {
            Realizer.SetCalibrationChannel(calibrationChannelDecoder);
        }

        public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel)
        {
            return Realizer.MeasureCalibrationParameter(measureChannel);
        }

        /// <summary>
        /// Returns a new list of every MeasureChannelEnum value in ascending underlying value, with
        /// no filtering for this meter.
        /// </summary>
        public List<MeasureChannelEnum> GetListMeasureChannels()
        {
            List<MeasureChannelEnum> measureChannelList = new List<MeasureChannelEnum>();
            foreach (MeasureChannelEnum chanel in Enum.GetValues(typeof(MeasureChannelEnum)))
            {
                measureChannelList.Add(chanel);
            }
            return measureChannelList;
        }

        public bool ExistsPpSupplyType()
        {
            return true;
        }

        public void ControlRegistrationState(byte pointNumber, RegistrationStateEnum state)
        {
        }

        /// <summary>
        /// Makes one device read of all four phase blocks and the total, then copies only the
        /// chosen phase. Frequency always comes from the total, and KI stays NaN for every phase.
        /// </summary>
        public PQMMeasurementResult GetMeasure(PhaseConnectorsEnum phaseConnectors)
        {
            var result = new PQMMeasurementResult();
            var measurement = Realizer.ReadPhases(true, true, true, true, true);
            result.Frequency = measurement.Total.F;
            result.KI = float.NaN;

            // LNPe maps to the N block, and K and KU both take Kfactor. An unlisted value throws
            // only after the device has already been read.
            switch (phaseConnectors)
            {
                case PhaseConnectorsEnum.L1:
                    result.Urms = measurement.L1.Urms;
                    result.Udc = measurement.L1.Udc;
                    result.Irms = measurement.L1.Irms;
                    result.K = measurement.L1.Kfactor;
                    result.KU = measurement.L1.Kfactor;
                    break;
                case PhaseConnectorsEnum.L2:
                    result.Urms = measurement.L2.Urms;
                    result.Udc = measurement.L2.Udc;
                    result.Irms = measurement.L2.Irms;
                    result.K = measurement.L2.Kfactor;
                    result.KU = measurement.L2.Kfactor;
                    break;
                case PhaseConnectorsEnum.L3:
                    result.Urms = measurement.L3.Urms;
                    result.Udc = measurement.L3.Udc;
                    result.Irms = measurement.L3.Irms;
                    result.K = measurement.L3.Kfactor;
                    result.KU = measurement.L3.Kfactor;
                    break;
                case PhaseConnectorsEnum.LNPe:
                    result.Urms = measurement.N.Urms;
                    result.Udc = measurement.N.Udc;
                    result.Irms = measurement.N.Irms;
                    result.K = measurement.N.Kfactor;
                    result.KU = measurement.N.Kfactor;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("Argument out of range PQM PhaseConnectorsEnum.");
            }
            return result;
        }

        public ConfigurationPoint GetConfigurationPoint(byte pointNumber)
        {
            return Realizer.GetConfigurationPoint(1);
        }

        public void SetConfigurationPoint(ConfigurationPoint configurationPoint)
        {
            Realizer.SetConfigurationPoint(configurationPoint);
        }

        /// <summary>
        /// Reads point 1, then changes the voltage, mains type (WyeN), N-PE flag, frequency and all
        /// four clamp types before writing it back, so every other field keeps the value just read.
        /// For example, un = 230 with clamp type X sets Voltage to 230 and ClampsTypeI1, I2, I3 and
        /// IN to X.
        /// </summary>
        public void SetConfigurationPoint(float un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType)
        {
            ConfigurationPoint point = Realizer.GetConfigurationPoint(1);
            point.Voltage = un;
            point.PointNumber = 1;
            point.MainsType = Communication.PQM.Enums.Mains.WyeN;
            point.VoltageNPe = true;
            point.Frequency = frequency;
            point.ClampsTypeI1 = clampsType;
            point.ClampsTypeI2 = clampsType;
            point.ClampsTypeI3 = clampsType;
            point.ClampsTypeIN = clampsType;
            Realizer.SetConfigurationPoint(point);
        }

        /// <summary>
        /// The harmonicCount argument is not used; the request always goes out as Count50. Of the
        /// nine flags, only harmAmpI and harmAmpU reach the realizer, and the rest are sent as
        /// false.
        /// </summary>
        public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            return Realizer.ReadHarmonics(phase, HarmonicCountEnum.Count50, false, false, false, false, false, false, false, harmAmpI, harmAmpU);
        }

        /// <summary>
        /// Uses the same argument handling as ReadHarmonics (Count50 and only the two amplitude
        /// flags), but calls the realizer's ReadHarmonicsOver50.
        /// </summary>
        public ReadHarmonicsResult ReadHarmonicsOver50(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            return Realizer.ReadHarmonicsOver50(phase, HarmonicCountEnum.Count50, false, false, false, false, false, false, false, harmAmpI, harmAmpU);
        }

        /// <summary>
        /// Uses the same argument handling again, calling the realizer's ReadUIAngleHarmonics; note
        /// that the wrapper's own name is spelled ReadUIAngelHarmonics.
        /// </summary>
        public ReadHarmonicsResult ReadUIAngelHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            return Realizer.ReadUIAngleHarmonics(phase, HarmonicCountEnum.Count50, false, false, false, false, false, false, false, harmAmpI, harmAmpU);
        }

        public ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
        {
            return Realizer.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal);
        }

        /// <summary>
        /// Both band reads take a phase and pass the realizer's list back as is.
        /// </summary>
        public List<Double> ReadBand2_9kHz(PhaseConnectorsEnum phase)
        {
            return Realizer.ReadBand2_9kHz(phase);
        }

        public List<Double> ReadBand8_150kHz(PhaseConnectorsEnum phase)
        {
            return Realizer.ReadBand8_150kHz(phase);
        }

        /// <summary>
        /// Forwards to the realizer's ReadCurrentAc, whose name differs from this wrapper's.
        /// </summary>
        public Double[] ReadACCurrent()
        {
            return Realizer.ReadCurrentAc();
        }

        /// <summary>
        /// A single state value is passed on for both relays and fan, and the bool returned is the
        /// realizer's result.
        /// </summary>
        public bool SetRealysAndFan(bool state)
        {
            return Realizer.SetRelaysAndFan(state);
        }

        public bool OneWiereSearch()
        {
            return Realizer.OneWiereSearch();
        }

        /// <summary>
        /// The sensor number goes to the realizer unchanged; no range check is made here.
        /// </summary>
        public double ReadOneWireTemperature(int sesnorNumber)
        {
            return Realizer.ReadOneWireTemperature(sesnorNumber);
        }

        public double ReadCPUTemperature()
        {
            return Realizer.ReadCPUTemperature();
        }

        public bool ReadDigitalInputState(int inputNumber)
        {
            return Realizer.ReadDigitalInputState(inputNumber);
        }

        public double ReadBatteryVoltage()
        {
            return Realizer.ReadBatteryVoltage();
        }

        public Tuple<double, double> ReadMainAndPoeVoltage()
        {
            return Realizer.ReadMainAndPoeVoltage();
        }

        /// <summary>
        /// Writes 1 to basic configuration point 1050 to enable and 0 to disable, as a single-point
        /// write.
        /// </summary>
        public void EnableModbusRTU(bool enable)
        {
            Realizer.SetOneBasicConfigPoint(
                1050,
                enable ? (byte)1 : (byte)0);
        }

        /// <summary>
        /// Sends both points, 2132 and 2134, with the same byte in one SetBasicConfigPoints call;
        /// for example, enable = true sends (2132, 1) and (2134, 1).
        /// </summary>
        public void EnalbleAllCurrentChannels(bool enable)
        {
            Realizer.SetBasicConfigPoints(new List<KeyValuePair<int, byte>>
            {
                new KeyValuePair<int, byte>(
                    2132,
                    enable ? (byte)1 : (byte)0),
                new KeyValuePair<int, byte>(
                    2134,
                    enable ? (byte)1 : (byte)0),
            });
        }

        /// <summary>
        /// Uses the misc configuration group, not the basic one: point 1003 gets 1 or 0.
        /// </summary>
        public void SetRecordingStatus(bool enable)
        {
            Realizer.SetOneMiscConfigPoint(
                1003,
                enable ? (byte)1 : (byte)0);
        }

        public string  ReadMeterFeatures()
        {
            return Realizer.ReadMeterFeatures();
        }

        public ReadAccessoriesResult ReadAccessories()
        {
            return Realizer.ReadAccessories();
        }

        public void SetOutputPqToOutputMeter(bool state)
        {

        }

        public Status GetStatus()
        {
            return Realizer.GetStatus();
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Computed by the static helper's PQM750 method from the value and function, with no
            // device traffic.
            return UncertaintyOfMeasurement.UncertaintyPQM750(measurmentValue, measurementFunction);
        }

        public ControllerTestResult TestClosedController()
        {
            throw new NotImplementedException();
        }

        public ControllerTestResult TestOpenedController()
        {
            throw new NotImplementedException();
        }

        public ControllerTestResult TestClosedControllerInBackground()
        {
            throw new NotImplementedException();
        }

        public ControllerTestResult TestOpenedControllerInBackground()
        {
            return Realizer.TestOpenedControllerInBackground();
        }

        public void SetMacAddress(MacAddressInterfaceEnum interfaceType, string macAddress)
        {
            // Only Eth0 is accepted, and any other interface throws before anything is sent. The
            // address string is passed on without being parsed here.
            if (interfaceType != MacAddressInterfaceEnum.Eth0)
                throw new NotImplementedException();

            Realizer.WriteMacAddress(macAddress);
        }

        public void SetMeterType()
        {

        }

        public void SetCloseTransmitionUi()
        {

        }
    }
}
