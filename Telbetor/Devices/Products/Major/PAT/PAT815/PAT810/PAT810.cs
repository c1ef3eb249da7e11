using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT815.PAT810
{
    /// <summary>
    /// Analizator parametrów instalacji elektrycznych i urządzeń PAT - PAT 810
    /// </summary>
    [ComponentDataStoragePlace("PAT810")]
    public class PAT810 : PAT815Pattern<PAT810SerialController>
    {
        /// <inheritdoc />
        public override int DeviceSystemId
        {
            // The identifier 31 must stay unique among the models in this family, which use 31,
            // 32, 33 and 36.
            get { return 31; }
        }

        /// <inheritdoc />
        public override string Name
        {
            // The display name comes from resources so it can be localised.
            get { return Resources.PAT810; }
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
    /// PAT810 Kontroler portu krawego
    /// </summary>
    [ComponentDescription("CID_PAT810SerialController")]
    [ComponentDataStoragePlace("PAT810SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Long)]
    public class PAT810SerialController : PAT815PatternSerialController
    {
    }
}
