/*
 * Each public member forwards to the PQM750 communication layer. PIN entry and calibration mode
 * turn a false reply into AnswerIncorrectException, while the other calls return or throw whatever
 * that layer does. The three harmonic reads share one private helper and differ only in the reader
 * they pass in (orders up to 50, or the range above 50) and in which tables they select. The
 * helper calls the reader once per selected table and leaves the others null, so a request that
 * selects nothing sends no frame.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Communication.Exceptions;
using Telbetor.Devices.Products.Communication.PQM.Containers;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using static Telbetor.Devices.Products.Communication.PQM.Families.PQM750.Enums.GID;

namespace Telbetor.Devices.Products.Communication.PQM.Families.PQM750
{
    /// <summary>
    /// Controller for PQM750 devices. They answer the GID/OID frames of
    /// PQM750SerialPortCommunication, so the PIN, calibration mode, live values and configuration
    /// point go through those frames instead of the PQM7xx commands of the base.
    /// </summary>
    public abstract class PQM750SerialController<TSerialPortCommunication, TFrameBuilder> :
        PQMDeviceSerialController<TSerialPortCommunication, TFrameBuilder>,
        IControllerTestability,
        ISettingsAutodetection,
        IDiscoverableDeviceController
        where TSerialPortCommunication : PQM750SerialPortCommunication<TFrameBuilder>, new()
        where TFrameBuilder : PQM750FrameBuilder, new()
    {
        public override void EnterPin(byte[] PinNumber)
        {
            // There is no return value on success: a false answer from the layer becomes
            // AnswerIncorrectException.
            if (!SerialCommunication.EnterPin(PinNumber))
                throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// This method is declared with new, not override, so a call through a base-class reference
        /// runs the base version and not these GID/OID frames.
        /// </summary>
        public new void EnterCalibration()
        {
            if (!SerialCommunication.EnterCalibrationMode())
                throw new AnswerIncorrectException(Device);
        }

        /// <summary>
        /// The analyser holds one configuration, so the point number is not sent.
        /// </summary>
        public override ConfigurationPoint GetConfigurationPoint(byte PointNumber)
        {
            return SerialCommunication.GetConfiguarionPoint();
        }

        public override void SetConfigurationPoint(ConfigurationPoint configurationPoint)
        {
            SerialCommunication.SetConfigurationPoint(configurationPoint);
        }

        /// <summary>
        /// Phases that are not asked for stay null, as in the base.
        /// </summary>
        public override ReadPhasesResult ReadPhases(bool isPhaseL1, bool isPhaseL2, bool isPhaseL3, bool isPhaseN, bool isPhaseTotal)
        {
            // Each selected phase is a separate request, made in the order L1, L2, L3, N, total;
            // the N block is read as PhaseConnectorsEnum.LNPe.
            return new ReadPhasesResult(
                isPhaseL1 ? SerialCommunication.ReadPhase(PhaseConnectorsEnum.L1) : null,
                isPhaseL2 ? SerialCommunication.ReadPhase(PhaseConnectorsEnum.L2) : null,
                isPhaseL3 ? SerialCommunication.ReadPhase(PhaseConnectorsEnum.L3) : null,
                isPhaseN ? SerialCommunication.ReadPhase(PhaseConnectorsEnum.LNPe) : null,
                isPhaseTotal ? SerialCommunication.ReadAggregate() : null);
        }

        /// <summary>
        /// Each selected table is read from its live harmonics sub-group, orders 1 to 50; tables
        /// not selected stay null.
        /// </summary>
        public override ReadHarmonicsResult ReadHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // harmonicCount reaches only the reader; the helper decides which sub-groups are read.
            return ReadHarmonics(type => SerialCommunication.GetHarmonics(phase, harmonicCount, type), iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU);
        }

        /// <summary>
        /// As ReadHarmonics, for the orders 50 to 250 in steps of 10.
        /// </summary>
        public ReadHarmonicsResult ReadHarmonicsOver50(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // harmonicCount is accepted but not passed to GetHarmonicsOver50, so it has no effect
            // on this read.
            return ReadHarmonics(type => SerialCommunication.GetHarmonicsOver50(phase, type), iharmi, iharmu, harmq, harmp, harmAngUI, harmAngI, harmAngU, harmAmpI, harmAmpU);
        }

        /// <summary>
        /// Reads the angles between voltage and current harmonics only (HarmAngUI).
        /// </summary>
        public ReadHarmonicsResult ReadUIAngleHarmonics(PhaseConnectorsEnum phase, HarmonicCountEnum harmonicCount, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // All nine flags are ignored: only the UI angle table is read, and the other eight
            // stay null.
            return ReadHarmonics(type => SerialCommunication.GetHarmonics(phase, harmonicCount, type), false, false, false, false, true, false, false, false, false);
        }

        /// <summary>
        /// The members from here to WriteMacAddress pass their arguments straight through and
        /// return the layer's value unchanged; the controller adds no checks.
        /// </summary>
        public List<double> ReadBand2_9kHz(PhaseConnectorsEnum phase) => SerialCommunication.ReadBand2_9kHz(phase);

        public List<double> ReadBand8_150kHz(PhaseConnectorsEnum phase) => SerialCommunication.ReadBand8_150kHz(phase);

        public double[] ReadCurrentAc() => SerialCommunication.GetLiveCurrentAc();

        public bool SetRelaysAndFan(bool state) => SerialCommunication.SetRelaysAndFan(state);

        public bool OneWiereSearch() => SerialCommunication.OneWiereSearch();

        public double ReadOneWireTemperature(int sensorNumber) => SerialCommunication.ReadOneWireTemperature(sensorNumber);

        public double ReadCPUTemperature() => SerialCommunication.ReadCPUTemperature();

        public bool ReadDigitalInputState(int inputNumber) => SerialCommunication.ReadDigitalInputState(inputNumber);

        public double ReadBatteryVoltage() => SerialCommunication.ReadBatteryVoltage();

        public Tuple<double, double> ReadMainAndPoeVoltage() => SerialCommunication.ReadMainAndPoeVoltage();

        /// <summary>
        /// Basic and misc points are written by object id with a one-byte value;
        /// SetBasicConfigPoints takes several id/value pairs in one call.
        /// </summary>
        public void SetOneBasicConfigPoint(int oid, byte value) => SerialCommunication.SetOneBasicConfigPoint(oid, value);

        public void SetBasicConfigPoints(List<KeyValuePair<int, byte>> configs) => SerialCommunication.SetBasicConfigPoints(configs);

        public void SetOneMiscConfigPoint(int oid, byte value) => SerialCommunication.SetOneMiscConfigPoint(oid, value);

        public string ReadMeterFeatures() => SerialCommunication.ReadMeterFeatures();

        public bool WriteMacAddress(string macAddress) => SerialCommunication.WriteMacAddress(macAddress);

        private static ReadHarmonicsResult ReadHarmonics(Func<SubGroupPqLive, Harmonic> read, bool iharmi, bool iharmu, bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI, bool harmAmpU)
        {
            // This local function runs the reader only for a selected table, so an unselected
            // table costs no request and stays null.
            Harmonic Read(bool selected, SubGroupPqLive type) => selected ? read(type) : null;

            return new ReadHarmonicsResult(
                Read(iharmi, SubGroupPqLive.GID_FN_PQ_LIVE_INTERHARMONICS_I),
                Read(iharmu, SubGroupPqLive.GID_FN_PQ_LIVE_INTERHARMONICS_U),
                Read(harmq, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_REACTIVE_POWER),
                Read(harmp, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_ACTIVE_POWER),
                Read(harmAngUI, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_UI_ANGLE),
                Read(harmAngI, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_I_ANGLE),
                Read(harmAngU, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_U_ANGLE),
                Read(harmAmpI, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_I),
                Read(harmAmpU, SubGroupPqLive.GID_FN_PQ_LIVE_HARMONICS_U));
        }
    }
}
