/*
 * Runs an integrator measurement with the given settings and returns a uint.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public interface IMeasureIntegrator
    {
        uint MeasureIntegrator(ResultSetMeasureIntegrator integrator);
    }
}
