/*
 * Frequency choices valued at their hertz figure; FrequencyAuto is 0 and 16 2/3 Hz is stored as
 * 16.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public enum FrequencyEnum
{
    FrequencyAuto,
    Frequency16_2_3 = 16,
    Frequency50 = 50,
    Frequency60 = 60,
    Frequency400 = 400
}
