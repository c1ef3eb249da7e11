namespace Telbetor.Devices.Products.Major.Others.MRP201
{
    /// <summary>
    /// Status byte of an Re measurement (MeasureRcdRe): 0 when measured, 5 when the device answered
    /// with 0x22 because its protection switched it off; 255 means no status was received.
    /// </summary>
    public enum StatusRcd : byte
    {
        Success = 0,
        DeviceSwitchedOffDueProtection = 5
    }
}
