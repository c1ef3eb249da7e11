/*
 * RMS frequency modes with implicit values 0 to 3 in declaration order, so reordering the members
 * changes their numbers.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200
{
    public enum RmsModesEnum : int
    {
        RMS_16_66_HZ,
        RMS_50_HZ,
        RMS_60_HZ,
        RMS_400_HZ,
    }
}
