/*
 * Opens the upgrade form on a container wrapping a new MICRS2 device, then checks that the form,
 * the device and the serial controller reference one another and that the title comes from the
 * device name and version.
 */
using System.Drawing;
using SerialPortDeviceUpgradeToolTemplate;
using SerialPortDeviceUpgradeToolTemplate.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;
using Xunit;

namespace Telbetor.Tests.Start
{
    public class StartPathTests
    {
        [Fact]
        public void TheFormJoinsTheMicrs2DeviceToItsOwnController()
        {
            var device = new MICRS2();
            var container = new UpgradeContainer(device, device.Name, "1.0.0", new Bitmap(8, 8), SystemIcons.Application);

            using (var form = new UpgradeMultideviceTemplateForm<MICRS2SerialController, MICRSXSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>(container))
            {
                // The check is on identity, not equality: the form has to use the device's own
                // controller instance rather than another one.
                Assert.Same(form.SerialController, device.Controller);
                Assert.Same(device, form.SerialController.Device);
                Assert.Same(device, form.Device);
                Assert.Equal(device.Name + " 1.0.0 Upgrade tool", form.Text);
            }
        }
    }
}
