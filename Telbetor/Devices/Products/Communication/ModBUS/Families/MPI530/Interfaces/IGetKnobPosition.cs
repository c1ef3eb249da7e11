/*
 * Contract for reading the selector knob as a KnobPosition value.
 */
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Interfaces
{
    public interface IGetKnobPosition
    {
        KnobPosition GetKnobPosition();
    }
}
