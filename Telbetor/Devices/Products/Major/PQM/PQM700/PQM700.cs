/*
 * Exposes a PQM700 power-quality meter to the product framework by forwarding most operations to
 * the Realizer, the PQM700SerialController that owns the serial link. Only a few methods add logic
 * of their own. GetMeasure reduces one full phase read to the values of a single connector, and
 * SetConfigurationPoint rewrites configuration point 1 after reading it. CheckSupply retries the
 * supply check inside a calibration session when the first answer has no voltage. It runs the
 * steps in this order: EnterDefaultPin, then EnterCalibration, then the request, then
 * CloseConnection.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.PQM;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700;
using Telbetor.Devices.Products.Communication.PQM.Interfaces;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurments.Enums;

namespace Telbetor.Devices.Products.Major.PQM.PQM700
{
    [ComponentDataStoragePlace("PQM700")]
    public class PQM700 : Product<PQM700SerialController>, IDiscoverableDeviceController, IAuthorisation
        , ICoefficientMemoryOperation, ICalibrationOperation, IPQM700CalibrationOperation, IMeasurementOperation,
        ICheckSupply, IOutPuts, IStatus, IUncertaintyOfMeasurement
    {
        public override int DeviceSystemId => 23;

        public override string Name => Resources.PQM700;

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParametersInBackground() => Realizer.ObtainDeviceDiscoveryParametersInBackground();

        public DeviceDiscoveryResult ObtainDeviceDiscoveryParameters() => Realizer.ObtainDeviceDiscoveryParameters();

        public string ObtainDeviceName() => Realizer.ObtainDeviceName();

        /// <summary>
        /// Sends a fixed three-byte PIN through the same Realizer call as EnterPin; callers that
        /// need a different PIN use EnterPin instead.
        /// </summary>
        public void EnterDefaultPin() => Realizer.EnterPin(new byte[] { 0x30, 0x30, 0x30});

        public void EnterPin(byte[] PinNumber) => Realizer.EnterPin(PinNumber);
        
        public void EnterCalibration() => Realizer.EnterCalibration();

        public void CloseConnection() => Realizer.CloseConnection();
        
        public void RestartConnection() { }

        public byte[] LoadCoefficients() => Realizer.LoadCoefficients();

        public void WriteCoefficients(byte[] coefficients) => Realizer.WriteCoefficients(coefficients);

        public ushort GetMemoryLocation(string parameterName) => Realizer.GetMemoryLocation(parameterName);
        public bool TryGetMemoryLocation(string parameterName, out ushort location) => Realizer.TryGetMemoryLocation(parameterName, out location);

        public void SetCalibrationChannel(CalibrationChannelDecoder calibrationChannelDecoder) => Realizer.SetCalibrationChannel(calibrationChannelDecoder);

        public float MeasureCalibrationParameter(MeasureChannelEnum measureChannel) => Realizer.MeasureCalibrationParameter(measureChannel);

        /// <summary>
        /// Returns every value of MeasureChannelEnum in the order Enum.GetValues yields them,
        /// without asking the device, so the list changes only when the enum does.
        /// </summary>
        public List<MeasureChannelEnum> GetListMeasureChannels()
        {
            var measureChannels = new List<MeasureChannelEnum>();
            foreach (MeasureChannelEnum channel in Enum.GetValues(typeof(MeasureChannelEnum)))
            {
                measureChannels.Add(channel);
            }
            return measureChannels;
        }

        public bool ExistsPpSupplyType() => true;

        public float MeasureCMRR(MeasureChannelEnum measureChannel) => Realizer.MeasureCMRR(measureChannel);

        public float MeasureOffset(MeasureChannelEnum measureChannel) => Realizer.MeasureOffset(measureChannel);

        /// <summary>
        /// Each call requests all four phases plus the total in one ReadPhases call, then copies
        /// only the chosen connector's values. Frequency is taken from the total block whatever
        /// connector is chosen. K and KU both get that phase's Kfactor, so for L2 with a Kfactor of
        /// 1.4 both fields read 1.4.
        /// </summary>
        public PQMMeasurementResult GetMeasure(PhaseConnectorsEnum phaseConnectors)
        {
            var measurementResult = new PQMMeasurementResult();
            ReadPhasesResult phasesResult = Realizer.ReadPhases(isPhaseL1: true, isPhaseL2: true, isPhaseL3: true, isPhaseN: true, isPhaseTotal: true);
            measurementResult.Frequency = phasesResult.Total.F;
            measurementResult.KI = float.NaN;              // PQM 700 не имеет данного измерения

            switch (phaseConnectors)
            {
                case PhaseConnectorsEnum.L1:
                {
                    measurementResult.Urms = phasesResult.L1.Urms;
                    measurementResult.Udc = phasesResult.L1.Udc;
                    measurementResult.Irms = phasesResult.L1.Irms;
                    measurementResult.K = phasesResult.L1.Kfactor;
                    measurementResult.KU = phasesResult.L1.Kfactor;
                }
                    break;
                case PhaseConnectorsEnum.L2:
                {
                    measurementResult.Urms = phasesResult.L2.Urms;
                    measurementResult.Udc = phasesResult.L2.Udc;
                    measurementResult.Irms = phasesResult.L2.Irms;
                    measurementResult.K = phasesResult.L2.Kfactor;
                    measurementResult.KU = phasesResult.L2.Kfactor;
                }
                    break;
                case PhaseConnectorsEnum.L3:
                {
                    measurementResult.Urms = phasesResult.L3.Urms;
                    measurementResult.Udc = phasesResult.L3.Udc;
                    measurementResult.Irms = phasesResult.L3.Irms;
                    measurementResult.K = phasesResult.L3.Kfactor;
                    measurementResult.KU = phasesResult.L3.Kfactor;
                }
                    break;
                // LNPe reads the neutral block N rather than a line phase.
                case PhaseConnectorsEnum.LNPe:
                {
                    measurementResult.Urms = phasesResult.N.Urms;
                    measurementResult.Udc = phasesResult.N.Udc;
                    measurementResult.Irms = phasesResult.N.Irms;
                    measurementResult.K = phasesResult.N.Kfactor;
                    measurementResult.KU = phasesResult.N.Kfactor;
                }
                    break;
                // Any connector value not listed above is rejected with
                // ArgumentOutOfRangeException instead of returning a partly filled result.
                default: throw new ArgumentOutOfRangeException("Incorrect Pqm PhaseConnectorsEnum");
            }

            return measurementResult;
        }

        /// <summary>
        /// Reads configuration point 1 first, so fields not set here keep the device's current
        /// values. It then overrides the voltage, the frequency and the mains type WyeN, and gives
        /// the same clamp type to all four current inputs I1, I2, I3 and IN. This overload only
        /// ever touches point 1.
        /// </summary>
        public void SetConfigurationPoint(float un, FrequencyTypeEnum frequency, ClampsTypeEnum clampsType)
        {
            ConfigurationPoint configurationPoint = Realizer.GetConfigurationPoint(0x01);
            configurationPoint.Voltage = un;
            configurationPoint.PointNumber = 0x01;
            configurationPoint.MainsType = Mains.WyeN;
            configurationPoint.Frequency = frequency;
            configurationPoint.ClampsTypeI1 = clampsType;
            configurationPoint.ClampsTypeI2 = clampsType;
            configurationPoint.ClampsTypeI3 = clampsType;
            configurationPoint.ClampsTypeIN = clampsType;
                
            // The registration state is switched to point 1 with ChangePointNumber before the
            // modified point is written back.
            Realizer.ControlRegistrationState(0x01, RegistrationStateEnum.ChangePointNumber);
            Realizer.SetConfigurationPoint(configurationPoint);
        }

        public ConfigurationPoint GetConfigurationPoint(byte PointNumber) => Realizer.GetConfigurationPoint(PointNumber);

        public ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum Phase, HarmonicCountEnum harmonicCount,
            bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            return Realizer.ReadHarmonics(Phase, harmonicCount, iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU);
        }

        public ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
        {
            return Realizer.ReadPhases(isPhaseL1, isPhaseL2, isPhaseL3, isPhaseN, isPhaseTotal);
        }

        public void SetConfigurationPoint(ConfigurationPoint configurationPoint) => Realizer.SetConfigurationPoint(configurationPoint);

        public void ControlRegistrationState(byte PointNumber, RegistrationStateEnum state) => Realizer.ControlRegistrationState(PointNumber, state);

        /// <summary>
        /// A supply voltage that is not NaN is returned at once. A NaN voltage leads to a second
        /// attempt inside a session opened with the default PIN and calibration mode. That second
        /// result is returned even if it is NaN again, and the session is closed before returning.
        /// </summary>
        public CheckSupplyResult CheckSupply()
        {
            CheckSupplyResult supply = Realizer.CheckSupply();
            if (!double.IsNaN(supply.SupplyVoltage))
            {
                return supply;
            }
            EnterDefaultPin();
            EnterCalibration();
            supply = Realizer.CheckSupply();
            CloseConnection();
            return supply;
        }

        public Status GetStatus() => Realizer.GetStatus();

        public void SetOutputPqToOutputMeter(bool state) { }

        /// <summary>
        /// Uncertainty is computed locally by the PQM700 formula in UncertaintyOfMeasurement, and
        /// no device call is made.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction) =>
            UncertaintyOfMeasurement.UncertaintyPQM700(measurmentValue, measurementFunction);
    }
}
