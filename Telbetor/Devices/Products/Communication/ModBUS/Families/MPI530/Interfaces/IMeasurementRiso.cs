/*
 * Two-wire Riso contract: the test voltage is chosen from GeneratorVoltageRiso when preparing, and
 * the result comes back as Riso2WiresContainer.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Containers;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IMeasurementRiso
    {
        Riso2WiresContainer GetRiso2WiresMeasure();
        void PrepareRiso2WiresMeasure(GeneratorVoltageRiso voltage);
    }
}
