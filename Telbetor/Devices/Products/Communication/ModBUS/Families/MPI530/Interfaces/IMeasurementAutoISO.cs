/*
 * AutoISO Riso contract: a prepare call with no settings and a getter returning
 * RisoAutoISOContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementAutoISO
    {
        void PrepareRisoAutoISOMeasure();
        RisoAutoISOContainer GetRisoAutoISOMeasure();
    }
}
