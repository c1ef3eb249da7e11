/*
 * Names a single measure and three pylon modes, numbered 0 to 3.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;


public enum ClampMeasureModeEnum
{
    SingleMeasure,
    Pylon2N,
    Pylon3N,
    Pylon4N    
}
