namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Enums;

/// <summary>
/// Values written to the FunctionCode register of the MPI-540 family.
/// </summary>
public enum MPI540FunctionCode : ushort
{
    AfterCalibration = 0xC0F2,
    Idle = 0xFFFF
}
