/*
 * Starts the upgrade tool for a single MICRS2 device: the device, its name, the firmware version
 * and the banner image go into an UpgradeContainer, which the upgrade form receives.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SerialPortDeviceUpgradeToolTemplate.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MICRSX;
using Telbetor.Devices.Products.Major.MIC.MICRSX.MICRS2;

namespace SerialPortDeviceUpgradeToolTemplate
{
    internal static class Program
    {
        /// <summary>
        /// Version of the firmware shipped in the Firmware folder beside the exe.
        /// </summary>
        private const string FirmwareVersion = "1.0.0";

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var device = new MICRS2();
            var logo = Properties.Resources.SetupBanner;
            // The window icon is made from the banner bitmap's icon handle.
            var container = new UpgradeContainer(device, device.Name, FirmwareVersion, logo, Icon.FromHandle(logo.GetHicon()));
            // Run blocks until the form closes.
            Application.Run(new UpgradeMultideviceTemplateForm<MICRS2SerialController, MICRSXSerialPortCommunication<MICRSXFrameBuilder>, MICRSXFrameBuilder>(container));
        }
    }
}
