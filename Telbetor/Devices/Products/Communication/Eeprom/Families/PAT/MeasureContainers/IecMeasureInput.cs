/*
 * Bundles the Rpe and Riso inputs for one IEC measurement into a single read-only object; both
 * references are stored as given, without a null check.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    public class IecMeasureInput
    {
        public IecMeasureInput(RpeMeasureInput rpeMeasureInput, RisoMeasureInput risoMeasureInput)
        {
            this.RpeMeasureInput = rpeMeasureInput;
            this.RisoMeasureInput = risoMeasureInput;
        }

        public RpeMeasureInput RpeMeasureInput { get; private set; }

        public RisoMeasureInput RisoMeasureInput { get; private set; }
    }
}
