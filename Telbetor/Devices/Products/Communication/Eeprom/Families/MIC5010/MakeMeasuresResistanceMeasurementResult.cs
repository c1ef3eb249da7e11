namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010
{
    /// <summary>
    /// Результат измерения сопротивления сквозного соединения
    /// </summary>
    public class MakeMeasuresResistanceMeasurementResult
    {

        /// <summary>
        /// NaN marks a polarity that has not been measured, so it stays distinct from a real zero
        /// reading.
        /// </summary>
        public MakeMeasuresResistanceMeasurementResult()
        {
            this.RContPlus = float.NaN;
            this.RContMinus = float.NaN;
        }

        /// <summary>
        /// Результат измерения сопротивления для полярности +
        /// </summary>
        public float RContPlus { get; set; }

        /// <summary>
        /// Результат измерения сопротивления для полярности -
        /// </summary>
        public float RContMinus { get; set; }
    }
}
