/*
 * RCD test contract. RcdGeneratorTest and PrepareRCDMeasure take the same four settings: nominal
 * RMS current, wave shape, period count and multiplier. The tA preparation takes only the switch
 * type. All three getters return RcdMeasureValuesContainer, and none of them takes an argument.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasureRcd
    {
        void RcdGeneratorTest(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier);
        void PrepareRCDMeasure(double nominalCurrentRMS, SignalType waveShape, ushort periodsCount, double multiplier);
        void PrepareRCDtAMeasure(RCDSwitchType rcdType);
        RcdMeasureValuesContainer GetRCDUbMeasure();
        RcdMeasureValuesContainer GetRCDReMeasure();
        RcdMeasureValuesContainer GetRCDtAMeasure();
    }
}
