/*
 * Re generator frequency choices; the stored values 125 and 150 are not the hertz figures in the
 * names.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum GeneratorFrequencyRe : long
    {
        Frequency50Hz = 125, // 125 
        Frequency60Hz = 150, // 150
    }
}
