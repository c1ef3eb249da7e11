/*
 * Measurement calls, each one taking a channel enum and returning either a float or a typed
 * result.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;


namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces
{
    public interface IMeasurements
    {
        /// <summary>
        /// This overload takes only the named DAC values; MeasureRBeepRContGenerator below takes a
        /// raw ushort, so any other DAC value can only be passed there.
        /// </summary>
        RBeepRContVoltageCurrentResistanceMeasurementResult MeasureRBeepRContVoltageCurrentResistance(RContRBeepChannel channel, RContRBeepDacValue dacValue);

        float MeasureRBeepRContGenerator(RContRBeepChannel channel, ushort dacValue);
        RmsAvgResult MeasurePreVoltage(PreVoltageChannel channel);
        LoopVoltageMeasurementResult MeasureLoopVoltage(LoopVoltageChannel channel);
        /// <summary>
        /// MeasureRpe returns the same result type as MeasureLoopVoltage, but it selects its
        /// channel from ResistancePEChannel.
        /// </summary>
        LoopVoltageMeasurementResult MeasureRpe(ResistancePEChannel channel);
        float MeasureRcdRE(RcdREChannel channel);
    }
}
