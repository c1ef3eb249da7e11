using Telbetor.Devices.Products.Communication.Eeprom.Families.EAK713;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EAK713.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI51X.Enums;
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

    /// <summary>
    /// Only LoopLN, LoopLPE and LoopNPE are mapped; any other channel throws KeyNotFoundException
    /// from the dictionary lookup.
    /// </summary>
    public Communication.LoopVoltageMeasurementResult MeasureLoopVoltage(LoopVoltageChannel channel)
    {
        Communication.LoopVoltageMeasurementResult result = new Communication.LoopVoltageMeasurementResult();

        var rangesList = new Dictionary<LoopVoltageChannel, Ranges>()
        {
            {LoopVoltageChannel.LoopLN, Ranges.U_SD1_LOOP_LN},
            {LoopVoltageChannel.LoopLPE, Ranges.U_SD1_LOOP_LPE},
            {LoopVoltageChannel.LoopNPE, Ranges.U_SD1_LOOP_NPE}
        };

        // Voltage is the unscaled RMS average of the SD1 range matching the requested channel.
        result.Voltage = Mpi506.Realizer.MeasureNoScaleRmsAvg(ranges: rangesList[channel]).Rms;

        // Resistance is filled with the unscaled RMS of the SD2 loop range, measured after the
        // voltage and the same for every channel.
        result.Resistance = Mpi506.Realizer.MeasureNoScaleRmsAvg(ranges: Ranges.U_SD2_LOOP_UP).Rms;

        return result;
    }
    #endregion
}
