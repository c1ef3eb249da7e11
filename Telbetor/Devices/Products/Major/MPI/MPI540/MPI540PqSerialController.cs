/*
 * Ties the generic MPI-540 power-quality serial controller to its serial-port communication and
 * frame builder types, and in its constructor fills the inherited DeviceParameterMemoryLocation
 * table with an address for each channel's coef.a and coef.b values.
 */
using Telbetor.SF;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

namespace Telbetor.Devices.Products.Major.MPI.MPI540;

/// <summary>
/// Класс-контроллер прибора MPI-540 (анализ качества электроэнергии) через последовательный порт
/// </summary>
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnOpenPort)]
[ComponentDataStoragePlace("MPI540PqSerialController")]
[ComponentDescription("CID_MPI540PqSerialController")]
public class MPI540PqSerialController : MPI540PqSerialController<
  MPI540PqSerialPortCommunication<MPI540PqFrameBuilder>, MPI540PqFrameBuilder>
{
  #region Конструкторы

  /// <summary>
  /// Конструктор
  /// </summary>
  public MPI540PqSerialController()
  {
    // Voltage channels L1N to L3N each hold an a/b pair, and each entry sits 4 above the previous
    // one, so L2N starts at 0x0008.
    DeviceParameterMemoryLocation.Add("coef.a.l1n", 0x0000);
    DeviceParameterMemoryLocation.Add("coef.b.l1n", 0x0004);
    DeviceParameterMemoryLocation.Add("coef.a.l2n", 0x0008);
    DeviceParameterMemoryLocation.Add("coef.b.l2n", 0x000C);
    DeviceParameterMemoryLocation.Add("coef.a.l3n", 0x0010);
    DeviceParameterMemoryLocation.Add("coef.b.l3n", 0x0014);
    // Flex current inputs start at 0x0040 with the same step of 4, and this table names no address
    // from 0x0018 to 0x003F.
    DeviceParameterMemoryLocation.Add("coef.a.i1.flex", 0x0040);
    DeviceParameterMemoryLocation.Add("coef.b.i1.flex", 0x0044);
    DeviceParameterMemoryLocation.Add("coef.a.i2.flex", 0x0048);
    DeviceParameterMemoryLocation.Add("coef.b.i2.flex", 0x004C);
    DeviceParameterMemoryLocation.Add("coef.a.i3.flex", 0x0050);
    DeviceParameterMemoryLocation.Add("coef.b.i3.flex", 0x0054);
    // CT current inputs start at 0x0060, so coef.b.i3.ct lands at 0x0060 + 5 × 4 = 0x0074.
    DeviceParameterMemoryLocation.Add("coef.a.i1.ct", 0x0060); 
    DeviceParameterMemoryLocation.Add("coef.b.i1.ct", 0x0064);
    DeviceParameterMemoryLocation.Add("coef.a.i2.ct", 0x0068);
    DeviceParameterMemoryLocation.Add("coef.b.i2.ct", 0x006C);
    DeviceParameterMemoryLocation.Add("coef.a.i3.ct", 0x0070);
    DeviceParameterMemoryLocation.Add("coef.b.i3.ct", 0x0074);
  }

  #endregion
}
