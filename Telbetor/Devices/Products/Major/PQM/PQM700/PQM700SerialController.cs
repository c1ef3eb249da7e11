/*
 * Builds the PQM700 serial controller on the generic PQM700 controller and fills, in its
 * constructor, a table from parameter name to memory address for calibration coefficients. Each
 * coefficient has an a entry and a b entry. There are entries for the voltage lines l1 to l3, for
 * the current inputs i1 to i4 in f and h variants, and for the battery.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.PQM.Families.PQM7XX.PQM700;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PQM.PQM700
{
    [ComponentDataStoragePlace("PQM700SerialController")]
    [ComponentDescription("CID_PQM700SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Delayed)]
    public class PQM700SerialController :
        PQM700SerialController<PQM700SerialPortCommunication<PQM700FrameBuilder>, PQM700FrameBuilder>
    {
        public PQM700SerialController()
        {
            DeviceParameterMemoryLocation.Add("coef.a.bat", 0x0080); // калибровочный коэффициент А для тока батареи
            // The b entry of each coefficient sits 4 above its a entry, and neighbouring channels
            // step by 8. For example, i1.f is at 0x0040/0x0044 and i2.f at 0x0048/0x004C, and the
            // h set repeats the pattern from 0x0060. The voltage lines use 0x0000 to 0x0014 and
            // the battery uses 0x0080/0x0084.
            DeviceParameterMemoryLocation.Add("coef.a.i1.f", 0x0040);
            DeviceParameterMemoryLocation.Add("coef.a.i1.h", 0x0060);
            DeviceParameterMemoryLocation.Add("coef.a.i2.f", 0x0048);
            DeviceParameterMemoryLocation.Add("coef.a.i2.h", 0x0068);
            DeviceParameterMemoryLocation.Add("coef.a.i3.f", 0x0050);
            DeviceParameterMemoryLocation.Add("coef.a.i3.h", 0x0070);
            DeviceParameterMemoryLocation.Add("coef.a.i4.f", 0x0058);
            DeviceParameterMemoryLocation.Add("coef.a.i4.h", 0x0078);
            DeviceParameterMemoryLocation.Add("coef.a.l1", 0x0000);
            DeviceParameterMemoryLocation.Add("coef.a.l2", 0x0008);
            DeviceParameterMemoryLocation.Add("coef.a.l3", 0x0010);
            DeviceParameterMemoryLocation.Add("coef.b.bat", 0x0084);
            DeviceParameterMemoryLocation.Add("coef.b.i1.f", 0x0044);
            DeviceParameterMemoryLocation.Add("coef.b.i1.h", 0x0064);
            DeviceParameterMemoryLocation.Add("coef.b.i2.f", 0x004C);
            DeviceParameterMemoryLocation.Add("coef.b.i2.h", 0x006C);
            DeviceParameterMemoryLocation.Add("coef.b.i3.f", 0x0054);
            DeviceParameterMemoryLocation.Add("coef.b.i3.h", 0x0074);
            DeviceParameterMemoryLocation.Add("coef.b.i4.f", 0x005C);
            DeviceParameterMemoryLocation.Add("coef.b.i4.h", 0x007C);
            DeviceParameterMemoryLocation.Add("coef.b.l1", 0x0004);
            DeviceParameterMemoryLocation.Add("coef.b.l2", 0x000C);
            DeviceParameterMemoryLocation.Add("coef.b.l3", 0x0014);
        }
    }
}
