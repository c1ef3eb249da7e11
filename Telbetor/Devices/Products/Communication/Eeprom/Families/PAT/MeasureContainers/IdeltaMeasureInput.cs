/*
 * Holds the settings for one Idelta measurement: test voltage, time, limit, polarity change, clamp
 * use and measuring method. All values are set once in the constructor and are read-only
 * afterwards, since every setter is private.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.MeasureContainers
{
    public class IdeltaMeasureInput
    {
        #region Конструктор

        #region IdeltaMeasureInput

        /// <summary>
        /// Stores each argument as given, with no range or enum check, so callers must pass valid
        /// values. In the parameter list, time comes before limit.
        /// </summary>
        public IdeltaMeasureInput(double voltageUn, double time,
            double limit, ChangePolarity changePolarity, UseClamps useClamps, MeasureMethod measureMethod)
        {
            this.VoltageUn = voltageUn;
            this.Limit = limit;
            this.Time = time;
            this.MeasureMethod = measureMethod;
            this.ChangePolarity = changePolarity;
            this.UseClamps = useClamps;
        }

        #endregion

        #endregion

        #region Свойства

        #region Limit

        public double Limit { get; private set; }

        #endregion

        #region Time

        public double Time { get; private set; }

        #endregion

        #region MeasureMethod

        public MeasureMethod MeasureMethod { get; private set; }

        #endregion

        #region VoltageUn

        public double VoltageUn { get; private set; }

        #endregion

        #region ChangePolarity

        public ChangePolarity ChangePolarity { get; private set; }

        #endregion

        #region UseClamps

        public UseClamps UseClamps { get; private set; }

        #endregion

        #endregion
    }
}
