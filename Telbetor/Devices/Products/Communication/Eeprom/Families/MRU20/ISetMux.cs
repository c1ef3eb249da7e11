/*
 * Applies a main channel multiplexer setting.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public interface ISetMux
    {
        void SetMux(ResultSetMux MainChannelMux);
    }
}
