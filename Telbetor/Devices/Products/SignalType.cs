namespace Telbetor.Devices.Products;

/// <summary>
/// Shapes of the RCD test current. The first four follow RcdShape (sinus and half-sinus pulse,
/// positive and negative); the meters take the value as one byte.
/// </summary>
[System.ComponentModel.TypeConverter(typeof(SignalTypeConverter))]
public enum SignalType : byte
{
    SinusPlus,
    SinusMinus,
    PulsePlus,
    PulseMinus,
    DCPlus,
    DCMinus,
    PulseDCPlus,
    PulseDCMinus
}
