using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT815.PAT815
{
    /// <summary>
    /// Analizator parametrów instalacji elektrycznych i urządzeń PAT - PAT 815
    /// </summary>
    [ComponentDataStoragePlace("PAT815")]
    public class PAT815 : PAT815Pattern<PAT815SerialController>
    {
        /// <inheritdoc />
        public override int DeviceSystemId
        {
            // The identifier 36 must not collide with the other models in this family, which use
            // 31, 32 and 33.
            get { return 36; }
        }

        /// <inheritdoc />
        public override string Name
        {
            // The display name comes from resources so it can be localised.
            get { return Resources.PAT815; }
        }

        /// <summary>
        /// The measurements below come from the serial controller; the checking time is the one
        /// stamped in the meter's memory.
        /// </summary>
        public override WelderVoltageMeasureResult WelderVoltage(WelderVoltageMeasureInput welderVoltageMeasureInput) =>
            Realizer.WelderVoltage(welderVoltageMeasureInput);

        public override IlMeasureResult Il(IlMeasureInput ilMeasureInput) => Realizer.Il(ilMeasureInput);

        public override void IlStart(IlMeasureInput iMeasureInput) => Realizer.IlStart(iMeasureInput);

        public override IlMeasureResult IlReadResult() => Realizer.IlReadResult();

        public override RpeAutoZeroMeasureResult RpeAutoZero(RpeAutoZeroMeasureInput rpeMeasureAutoZeroInput) =>
            Realizer.RpeAutoZero(rpeMeasureAutoZeroInput);

        public override System.DateTime GetNextCalibrationDateTime() => Realizer.CalibrationTime;
    }

    /// <summary>
    /// PAT815 Kontroler portu krawego
    /// </summary>
    [ComponentDescription("CID_PAT815SerialController")]
    [ComponentDataStoragePlace("PAT815SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class PAT815SerialController : PAT815PatternSerialController
    {
    }
}
