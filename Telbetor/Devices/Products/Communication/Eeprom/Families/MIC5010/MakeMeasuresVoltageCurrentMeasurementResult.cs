namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC5010
{
    /// <summary>
    /// Результат измерения напряжения, тока
    /// </summary>
    public class MakeMeasuresVoltageCurrentMeasurementResult
    {

        /// <summary>
        /// Every value starts as NaN so that a field the device did not fill can be told apart from
        /// a real zero.
        /// </summary>
        public MakeMeasuresVoltageCurrentMeasurementResult()
        {
            this.VoltageAvg = float.NaN;
            this.DAC = float.NaN;
            this.IuPavg = float.NaN;
            this.IADSavg = float.NaN;
        }

        /// <summary>
        /// Усреднённое значение напряжения
        /// </summary>
        public float VoltageAvg { get; set; }

        /// <summary>
        /// Значение кода пилы в диапазоне 0-100 (масштабированный код DAC)
        /// </summary>
        public float DAC { get; set; }

        /// <summary>
        /// Отфильтрованное значение тока, измеренное в ПЧ
        /// </summary>
        public float IuPavg { get; set; }

        /// <summary>
        /// Отфильтрованное значение тока, измеренное АЦП
        /// </summary>
        public float IADSavg { get; set; }
    }
}
