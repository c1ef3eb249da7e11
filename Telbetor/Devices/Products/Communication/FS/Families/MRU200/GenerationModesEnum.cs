/*
 * Names MRU200 generator modes 0 to 5, passed to SterringGenerator with a voltage and current.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public enum GenerationModesEnum
{
    GENERATE_OFF,
    GENERATE_125_HZ,
    GENERATE_150_HZ,
    GENERATE_DC_125_HZ,
    GENERATE_DC_150_HZ,
    GENERATE_CALIBRATION
}
