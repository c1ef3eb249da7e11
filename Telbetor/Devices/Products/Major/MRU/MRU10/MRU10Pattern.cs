/*
 * Supplies the behaviour shared by the MRU10 family: each measurement, generator, relay and timer
 * call is handed unchanged to Realizer. Concrete devices choose only the serial controller through
 * the generic parameter, plus their id and name. Mode checks rest on device discovery, and the
 * calibration time start address is a fixed constant.
 */
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10;

namespace Telbetor.Devices.Products.Major.MRU.MRU10
{
    /// <summary>
    /// The constraint ties every variant to the MRU10PatternSerialController offsets and lets the
    /// base create the controller without arguments.
    /// </summary>
    public abstract class MRU10Pattern<TSerialController> : EepromProductPattern<TSerialController, MRU10SerialPortCommunication<MRU10FrameBuilder>, MRU10FrameBuilder>,
        IResetDiagnosticTimers, IMeasureCharge, IMeasureLowBatt, IMeasureNoScaled, IMeasureScaled, ISetGenerator, ISetRelay, IUnSetAllRelay, ICalibrationTime, IMemoryDeviceParameter
        where TSerialController : MRU10PatternSerialController, new()
    {
        /// <summary>
        /// Both mode switches are empty, so calling them changes nothing on the device, and the
        /// checks below never depend on them.
        /// </summary>
        public override void EnterCalibration() { }

        public override void EnterUserMode() { }

        /// <summary>
        /// Calibration mode counts as active exactly when discovery returns a true OperationResult.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Reuses the discovery test, so the two mode checks always agree.
        /// </summary>
        public override bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        public float MeasureCharge()
        {
            return Realizer.MeasureCharger();
        }

        public float MeasureLowBatt()
        {
            return Realizer.MeasureLowBatt();
        }

        public void MeasureNoScaled(CalibrationRangeDecoder calibrationRangeDecoder, Communication.Eeprom.Families.MRU.Enums.IntegrationTypeEnum integrationType, out float measuredValue)
        {
            Realizer.MeasureNoScaled(calibrationRangeDecoder, integrationType, out measuredValue);
        }

        public void MeasureScaled(CalibrationRangeDecoder calibrationRangeDecoder, Communication.Eeprom.Families.MRU.Enums.IntegrationTypeEnum integrationType, out float measuredValue)
        {
            Realizer.MeasureScaled(calibrationRangeDecoder, integrationType, out measuredValue);
        }

        public void SetGenerator(Communication.Eeprom.Families.MRU.Enums.FrequencyEnum frequency, Communication.Eeprom.Families.MRU.Enums.VoltageEnum voltage)
        {
            Realizer.SetGenerator(frequency, voltage);
        }

        public void SetRelay(CalibrationRelayDecoder calibrationRelayDecoder, bool state)
        {
            Realizer.SetRealy(calibrationRelayDecoder, state);
        }

        public void ResetDiagnosticTimers()
        {
            Realizer.ResetDiagnosticTimers();
        }

        public void UnSetAllRelay()
        {
            Realizer.UnSetAllRelay();
        }

        /// <summary>
        /// Fixed at 138, above the highest coefficient offset (128) registered by
        /// MRU10PatternSerialController. The method is not virtual, so every variant gets this
        /// value.
        /// </summary>
        public ushort GetCalibrationTimeStartAddress()
        {
            return 138;
        }
    }
}
