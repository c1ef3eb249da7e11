/*
 * A settable flag marking whether the module is virtual.
 */
namespace Telbetor.Devices.ElvaLix
{
    public interface IVirtualableModule
    {
        bool VirtualModule { get; set; }
    }
}
