/*
 * Three measure modes take 0 to 2, so an unset field reads as Normal.
 */
namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
public enum MeasureMode
{
    Normal,
    Single,
    Continous
}
