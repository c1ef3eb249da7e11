/*
 * Exposes relay switching, measurement UI control, processor port lines, analog-to-digital
 * converter reads and meter type for a model. It does this by forwarding each call unchanged to
 * its serial controller, Realizer. Mode handling is stubbed: entering calibration or user mode
 * sends nothing, and both mode checks succeed without talking to the device.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MRU.MRU10x
{
    /// <summary>
    /// Separate model with its own frame builder and address map. It does not share the MRU10
    /// pattern.
    /// </summary>
    [ComponentDataStoragePlace("MRU10x")]
    public class MRU10x : EepromProductPattern
<MRU10xSerialController, MRU10xSerialPortCommunication<MRU10xFrameBuilder>, MRU10xFrameBuilder>,
        ISetRelays, IMeasurement, ISetProcessorPortLine, IReadFromConverter
    {
        public override int DeviceSystemId => 34;

        public override string Name => Resources.MRU10x;

        /// <summary>
        /// Both mode-entry overrides are empty, so a caller that switches modes sends no command to
        /// the device.
        /// </summary>
        public override void EnterCalibration() { }

        public override void EnterUserMode() { }

        /// <summary>
        /// Calibration mode is always reported. No device query is made.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return true;
        }

        public override bool CheckCheckingMode()
        {
            // Checking mode reuses the calibration check, so changing CheckCalibrationMode changes
            // both results.
            return CheckCalibrationMode();
        }

        public void SetRelays(Relays relay)
        {
            Realizer.SetRelays(relay);
        }

        public ResultMeasurementUI MeasurementUI(byte control)
        {
            return Realizer.MeasureUI(control);
        }

        public void SetMeasureUI(byte control)
        {
            Realizer.SetMeasureUI(control);
        }

        public ResultMeasurementUI GetMeasureUI()
        {
            return Realizer.GetMeasureUI();
        }

        public void SetProcessorPortLine(ProcessorPorts port, byte line, bool active)
        {
            Realizer.SetProcessorPortLine(port, line, active);
        }

        /// <summary>
        /// The channel byte is passed straight to Realizer without a range check here.
        /// </summary>
        public int ReadFromConverterToDigitalValue(byte channel)
        {
            return Realizer.ReadFromConverterToDigitalValue(channel);
        }

        public MeterType GetMeterType()
        {
            return Realizer.GetMeterType();
        }
    }
}
