using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC320S
{
    /// <summary>
    /// Reprezentuje klasę do komunikacji z urządzeniami MZC320S (ARIS, EUCLIDES I) poprzez port szeregowy
    /// </summary>
    public class MZC320SSerialPortCommunication : MZC310SSerialPortCommunication
    {        
        /// <summary>
        /// Gets a value indicating how many bytes readed from memory will be collapsed to
        /// one value (normal measurement).        
        /// </summary>
        /// <value>The memory value representation.</value>
        public override MemoryValueRepresentation MemoryValueRepresentation
        {
            // Two bytes read from memory form one value.
            get { return MemoryValueRepresentation.LsbToMsb; }
        }

        /// <summary>
        /// Gets the length of the obtainDeviceName answer for special controllers.
        /// </summary>
        /// <value>The length of the obtainDeviceName receive.</value>
        protected override int ObtaintDeviceNameReceiveLength
        {
            // An ObtainDeviceName reply from this family is expected to be 18 bytes, compared with
            // 25 for P3.
            get { return 18; }
        }
    }
}
