/*
 * Names six MRU200 clamp types, numbered 0 to 5; GetCurrentMeasure takes one.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MRU200;

public enum ClampTypesEnum
{
    C3,
    CH_V,
    ERP1,
    F,
    FS,
    FSX   

}
