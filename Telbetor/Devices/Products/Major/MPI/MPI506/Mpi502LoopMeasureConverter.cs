/*
 * Implements the MPI-502 IMeasurements interface on top of an MPI506Pattern instance. The
 * constructor stores that instance, and each supported measurement forwards to its Realizer. Loop
 * voltage is read as two unscaled RMS averages on MPI-506 ranges. RCD RE is read through the
 * Realizer's RcdReCalibration on a range found by name. The four other channel families throw
 * NotSupportedException.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces;

namespace Telbetor.Devices.Products.Major.MPI.MPI506;

/// <summary>
/// Гибридный адаптер.
/// Использует алгоритмы MPI-506 там, где это необходимо,
/// но набор методов формирует в точности повторяя МПИ-502.
/// </summary>
public class Mpi502LoopMeasureConverter<TSerialController> : IMeasurements
        where TSerialController : MPI506PatternSerialController, new()
{
    #region Конструкторы

    public Mpi502LoopMeasureConverter(MPI506Pattern<TSerialController> mpi506)
    {
        this.Mpi506 = mpi506;
    }

    #endregion

    #region Свойства

    public MPI506Pattern<TSerialController> Mpi506 { get; private set; }
    #endregion

    #region Методы

    public Communication.LoopVoltageMeasurementResult MeasureLoopVoltage(LoopVoltageChannel channel)
    {
        Communication.LoopVoltageMeasurementResult result = new Communication.LoopVoltageMeasurementResult();

        // Maps each of the three loop channels to its MPI-506 range. The table is rebuilt on every
        // call, and any other channel makes the lookup below throw KeyNotFoundException before
        // anything is measured.
        var rangesList = new Dictionary<LoopVoltageChannel, Ranges>()
        {
            {LoopVoltageChannel.LoopLN, Ranges.U_SD1_LOOP_LN},
            {LoopVoltageChannel.LoopLPE, Ranges.U_SD1_LOOP_LPE},
            {LoopVoltageChannel.LoopNPE, Ranges.U_SD1_LOOP_NPE}
        };

        result.Voltage = Mpi506.Realizer.MeasureNoScaleRmsAvg(range: rangesList[channel]).Rms;

        // Resistance gets the RMS of a second measurement on the fixed U_SD2_LOOP_UP range,
        // whatever the channel. The two reads run in sequence, voltage first.
        result.Resistance = Mpi506.Realizer.MeasureNoScaleRmsAvg(range: Ranges.U_SD2_LOOP_UP).Rms;

        return result;
    }

    /// <summary>
    /// The RE range of the same resistance, measured unscaled as the MPI-502 does.
    /// </summary>
    public float MeasureRcdRE(RcdREChannel channel)
    {
        // Finds the range by enum name, changing only the casing of "RcdRE" to "RcdRe", so a name
        // like RcdRE1 would become RcdRe1. Enum.Parse is case-sensitive here and throws
        // ArgumentException when no RcdReRange member has that name.
        var range = (RcdReRange)System.Enum.Parse(typeof(RcdReRange), channel.ToString().Replace("RcdRE", "RcdRe"));
        return Mpi506.Realizer.RcdReCalibration(range);
    }

    // The MPI-506 has no counterpart of these MPI-502 channels.
    public Communication.RmsAvgResult MeasurePreVoltage(PreVoltageChannel channel) => throw new NotSupportedException(channel.ToString());

    /// <summary>
    /// Each of these throws with the channel name as its message, so the caller can see which
    /// channel was requested.
    /// </summary>
    public Communication.LoopVoltageMeasurementResult MeasureRpe(ResistancePEChannel channel) => throw new NotSupportedException(channel.ToString());

    public RBeepRContVoltageCurrentResistanceMeasurementResult MeasureRBeepRContVoltageCurrentResistance(RContRBeepChannel channel, RContRBeepDacValue dacValue) => throw new NotSupportedException(channel.ToString());

    public float MeasureRBeepRContGenerator(RContRBeepChannel channel, ushort dacValue) => throw new NotSupportedException(channel.ToString());
    #endregion
}
