/*
 * Holds one decoded MIC2501 measurement. MIC2501SerialController.GetMeasure fills it in the
 * reply's byte order, which differs from the order of these properties.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2501
{
    public class MeasureResultContainer
    {
        #region [Properties]

        public ushort Flags { get; set; }

        public ushort Flags2 { get; set; }

        public float UAvg { get; set; }

        public float URms { get; set; }

        public float IAvg { get; set; }

        public float IRms { get; set; }

        public float Resistance { get; set; }

        public MeasureTypeEnum MeasureType { get; set; }

        #endregion
    }
}
