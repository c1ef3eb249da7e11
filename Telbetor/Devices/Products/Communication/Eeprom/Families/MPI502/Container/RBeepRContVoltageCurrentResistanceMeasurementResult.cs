/*
 * Holds the seven single-precision values decoded from one RBeep/RCont voltage, current and
 * resistance reply, with NaN marking a value that was never filled.
 */
using System;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container
{
    public class RBeepRContVoltageCurrentResistanceMeasurementResult
    {
        internal RBeepRContVoltageCurrentResistanceMeasurementResult()
        {
            RContPlusResistance = Single.NaN;
            RContMinusResistance = Single.NaN;
            RXRContPlusVoltage = Single.NaN;
            RXRContPlusCurrent = Single.NaN;
            RContMinusVoltage = Single.NaN;
            RContMinusCurrent = Single.NaN;
            RXResistance = Single.NaN;
        }

        public Single RContPlusResistance { get; set; }
        public Single RContMinusResistance { get; set; }
        /// <summary>
        /// The declaration order differs from the reply layout, where the plus current follows the
        /// plus voltage. The decoding order is fixed in MeasureRBeepRContUIR, not here.
        /// </summary>
        public Single RXRContPlusVoltage { get; set; }
        public Single RContMinusVoltage { get; set; }
        public Single RXRContPlusCurrent { get; set; }
        public Single RContMinusCurrent { get; set; }
        public Single RXResistance { get; set; }
    }
}
