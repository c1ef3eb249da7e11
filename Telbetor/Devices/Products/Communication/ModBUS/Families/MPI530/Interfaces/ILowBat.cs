/*
 * Low-battery check split into a prepare call with no settings and a getter returning
 * LowBatValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface ILowBat
    {
        void PrepareLowBatMeasure();
        LowBatValuesContainer GetLowBatMeasure();
    }
}
