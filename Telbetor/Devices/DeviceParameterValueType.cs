/*
 * Names the type of a parameter value. None is zero, and the other members match .NET type names
 * from String to Decimal.
 */
namespace Telbetor.Devices
{
    public enum DeviceParameterValueType
    {
        None = 0,
        String = 1,
        Byte = 2,
        Int16 = 3,
        UInt16 = 4,
        Int32 = 5,
        UInt32 = 6,
        Int64 = 7,
        UInt64 = 8,
        Single = 9,
        Double = 10,
        Decimal = 11
    }

} // namespace Telbetor.Devices
