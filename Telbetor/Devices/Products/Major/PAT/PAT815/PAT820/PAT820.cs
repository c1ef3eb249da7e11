/*
 * Describes the PAT 820 meter: a PAT815Pattern device bound to PAT820SerialController which,
 * unlike the other models shown, also implements IFlashGenerator. Every override forwards to
 * Realizer, and the next calibration date is the stamp that CalibrationTime decodes from memory.
 * PAT820SerialController adds nothing to the shared controller, so its address table is the same
 * one.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT815.PAT820
{
    /// <summary>
    /// Analizator parametrów instalacji elektrycznych i urządzeń PAT - PAT 820
    /// </summary>
    [ComponentDataStoragePlace("PAT820")]
    public class PAT820 : PAT815Pattern<PAT820SerialController>, IFlashGenerator
    {
        /// <inheritdoc />
        public override int DeviceSystemId
        {
            // Differs from the other models in this document (PAT810 31, METROiPAT 32, PAT815 36),
            // so each model has its own system id.
            get { return 33; }
        }

        /// <inheritdoc />
        public override string Name
        {
            get { return Resources.PAT820; }
        }

        /// <inheritdoc />
        public void SetFlashHvGenerator(FlashVoltages voltage, FlashPwmValues pwm)
        {
            // Voltage and PWM setting go to the controller together, with no check here on how
            // they are combined.
            Realizer.SetFlashHvGenerator(voltage, pwm);
        }

        /// <summary>
        /// The measurements below come from the serial controller; the checking time is the one
        /// stamped in the meter's memory.
        /// </summary>
        public override WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput) =>
            Realizer.WelderVoltage(welderVoltageMeasureInput);

        public override IlMeasureResult Il(IlMeasureInput ilMeasureInput) => Realizer.Il(ilMeasureInput);

        /// <summary>
        /// IlStart and IlReadResult are forwarded separately, and nothing here records whether a
        /// start came before a read.
        /// </summary>
        public override void IlStart(IlMeasureInput iMeasureInput) => Realizer.IlStart(iMeasureInput);

        public override IlMeasureResult IlReadResult() => Realizer.IlReadResult();

        public override RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput) =>
            Realizer.RpeAutoZero(rpeMeasureAutoZeroInput);

        /// <summary>
        /// Reads the six stamped bytes on every call, so an unset or malformed stamp surfaces here
        /// as an exception from DateTime.
        /// </summary>
        public override System.DateTime GetNextCalibrationDateTime() => Realizer.CalibrationTime;
    }

    /// <summary>
    /// PAT820 Kontroler portu krawego
    /// </summary>
    [ComponentDescription("CID_PAT820SerialController")]
    [ComponentDataStoragePlace("PAT820SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class PAT820SerialController : PAT815PatternSerialController
    {
    }
}
