/*
 * Two-wire pre-Riso contract with a prepare call that takes no settings and a getter returning
 * PreRisoValuesContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementPreRiso
    {
        void PreparePreRiso2WiresMeasure();
        PreRisoValuesContainer GetPreRiso2WiresMeasure();
    }
}
