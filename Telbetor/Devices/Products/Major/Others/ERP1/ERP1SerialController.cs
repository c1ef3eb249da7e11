/*
 * Serial controller for the ERP1 that registers twelve named coefficients with their memory
 * addresses at construction, on top of the generic ERP1 controller base.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.Others.ERP1
{
    [ComponentDataStoragePlace("ERP1SerialController")]
    [ComponentDescription("CID_ERP1SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class ERP1SerialController : ERP1SerialController<ERP1SerialPortCommunication<ERP1FrameBuilder>, ERP1FrameBuilder>
    {
        public ERP1SerialController()
        {
            // Addresses follow one pattern: the trailing 1–4 sets the high byte 0x00–0x03 and the
            // F, FS, FSX family sets the low byte 0x00–0x02, so COEFF_FSX_3 sits at 0x0202 and
            // COEFF_F_1 at 0x0000.
            this.DeviceParameterMemoryLocation.Add("COEFF_F_1", 0x0000);
            this.DeviceParameterMemoryLocation.Add("COEFF_F_2", 0x0100);
            this.DeviceParameterMemoryLocation.Add("COEFF_F_3", 0x0200);
            this.DeviceParameterMemoryLocation.Add("COEFF_F_4", 0x0300);
            this.DeviceParameterMemoryLocation.Add("COEFF_FS_1", 0x0001);
            this.DeviceParameterMemoryLocation.Add("COEFF_FS_2", 0x0101);
            this.DeviceParameterMemoryLocation.Add("COEFF_FS_3", 0x0201);
            this.DeviceParameterMemoryLocation.Add("COEFF_FS_4", 0x0301);
            this.DeviceParameterMemoryLocation.Add("COEFF_FSX_1", 0x0002);
            this.DeviceParameterMemoryLocation.Add("COEFF_FSX_2", 0x0102);
            this.DeviceParameterMemoryLocation.Add("COEFF_FSX_3", 0x0202);
            this.DeviceParameterMemoryLocation.Add("COEFF_FSX_4", 0x0302);

        }
    }
}
