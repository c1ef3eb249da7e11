/*
 * Declares the PAT-98 measurement board as a product built on the shared PAT-9XR measurement board
 * pattern and bound to PAT98MeasBoardSerialController; it adds only a fixed system id and a
 * display name, so all other behaviour comes from that pattern.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.Interfaces.Emc;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT9XR.MeasBoard;
using Telbetor.Devices.Products.Major.PAT.PAT9XR;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.PAT.PAT98.MeasBoard
{
    [ComponentDataStoragePlace("PAT98MB")]
    public class PAT98MeasBoard :
        PAT9XRMeasBoardPattern<PAT98MeasBoardSerialController>
    {
        public override int DeviceSystemId => 145;

        public override string Name => Resources.PAT98;
    }
}
