/*
 * Holds the Rln measure method, which is fixed at construction because the setter is private.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    /// <summary>
    /// Reprezentuje ustawienia Rln
    /// </summary>
    public class RlnMeasureInput
    {
        public RlnMeasureInput(RlnMeasureMethod measureMethod)
        {
            MeasureMethod = measureMethod;
        }

        public RlnMeasureMethod MeasureMethod
        {
            get;
            private set;
        }
    }
}
