/*
 * Defines the MIC10 device on the shared MIC30 pattern, giving only its system identifier, its
 * display name and its serial controller type.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC30.MIC10
{
    [ComponentDataStoragePlace("MIC10")]
    public class MIC10 : MIC30Pattern<MIC10SerialController>
    {
        /// <summary>
        /// MIC30 returns 9 here, and everything else both devices do comes from MIC30Pattern.
        /// </summary>
        public override int DeviceSystemId { get { return 10; } }

        public override string Name { get { return Resources.MIC10; } }
    }
}
