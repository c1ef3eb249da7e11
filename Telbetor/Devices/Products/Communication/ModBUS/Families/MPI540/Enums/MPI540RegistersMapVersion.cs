namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540.Enums;

/// <summary>
/// Values written to the FunctionRegisterMapID register of the MPI-540 family.
/// </summary>
public enum MPI540RegistersMapVersion : ushort
{
    _540_1099 = 1099
}
