/*
 * Defines the MIC30 device on the shared MIC30 pattern, giving only its system identifier, its
 * display name and its serial controller type.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC30.MIC30
{
    [ComponentDataStoragePlace("MIC30")]
    public class MIC30 : MIC30Pattern<MIC30SerialController>
    {
        /// <summary>
        /// MIC10 returns 10 here, and the two devices differ only in this value, their name and
        /// their controller.
        /// </summary>
        public override int DeviceSystemId { get { return 9; } }

        public override string Name { get { return Resources.MIC30; } }
    }
}
