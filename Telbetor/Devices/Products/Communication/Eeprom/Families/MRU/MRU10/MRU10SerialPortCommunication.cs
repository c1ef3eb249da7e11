/*
 * Adapts the MRU serial protocol to MRU-10 memory. The serial number is read from address 0x84
 * instead of the base 0x1E4, while the big-endian layout and the single CRC entry repeat the base
 * values.
 */
using System.Collections.ObjectModel;

using Telbetor.Devices.Eeprom;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10
{
    public class MRU10SerialPortCommunication<TFrameBuilder> : MRUSerialPortCommunication<TFrameBuilder>
                                                                    where TFrameBuilder : MRUFrameBuilder, new()
    {
        public override ushort SerialNumberAddress { get { return 0x84; } }

        public override MemoryValueRepresentation MemoryValueRepresentation { get { return MemoryValueRepresentation.BigEndian; } }

        // Initial CRC calculation.
        public override Collection<CrcInfo> InitCrcInfo()
        {
            return new Collection<CrcInfo> { new CrcInfo(0x0000, 0x1FD, 0x1FE) };
        }
    }
}
