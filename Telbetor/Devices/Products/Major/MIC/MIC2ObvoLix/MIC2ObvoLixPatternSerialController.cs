/*
 * The constructor fills the inherited DeviceParameterMemoryLocation table with a byte offset for
 * the serial number and for every CoefficientsNames key. Name-based reads and writes then resolve
 * to device memory addresses. Coefficients occupy consecutive 4-byte slots from 0 to 172.
 * MIC2ObvoLixSerialController and MIC5SerialController both derive from this class without adding
 * entries, so both devices share this one layout.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix.MICObvoLix;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Containers;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix
{
    public abstract class MIC2ObvoLixPatternSerialController : MICObvoLixSerialController<MICObvoLixSerialPortCommunication<MIC2FrameBuilder>, MIC2FrameBuilder>
    {
        /// <summary>
        /// Registration runs once per controller instance, before any name-based memory call can
        /// use the table.
        /// </summary>
        public MIC2ObvoLixPatternSerialController()
        {
            // SerialNumber sits at 250, past the coefficient block, which ends at 172+4 = 176.
            DeviceParameterMemoryLocation.Add("SerialNumber", 250);
            // Declared first but placed after RcontB at 132. This is the only group whose offsets
            // are not in declaration order.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.BatA, 136);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.BatB, 140);
            // AC voltage block from 0: index n uses A at 8n and B at 8n+4.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc0A, 0);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc0B, 4);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc1A, 8);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc1B, 12);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc2A, 16);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc2B, 20);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc3A, 24);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltAc3B, 28);

            // DC voltage block from 32 follows the same pattern; for example, VoltDc3B is 32+8*3+4
            // = 60.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc0A, 32);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc0B, 36);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc1A, 40);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc1B, 44);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc2A, 48);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc2B, 52);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc3A, 56);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.VoltDc3B, 60);

            // AC current block from 64; for example, Curr1AcB is 64+8+4 = 76.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr0AcA, 64);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr0AcB, 68);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr1AcA, 72);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr1AcB, 76);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr2AcA, 80);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr2AcB, 84);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr3AcA, 88);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr3AcB, 92);

            // DC current block from 96; for example, Curr3DcA is 96+24 = 120.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr0DcA, 96);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr0DcB, 100);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr1DcA, 104);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr1DcB, 108);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr2DcA, 112);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr2DcB, 116);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr3DcA, 120);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Curr3DcB, 124);

            // RCONT pair at 128 and 132 closes the per-channel blocks.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.RcontA, 128);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.RcontB, 132);

            // Eight single values from 144 to 172, one every 4 bytes. A new key needs an offset
            // outside 0 to 175 and away from 250, or it will overlap an existing value.
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Bat25, 144);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Bat50, 148);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Bat75, 152);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Bat100, 156);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Acu25, 160);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Acu50, 164);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Acu75, 168);
            DeviceParameterMemoryLocation.Add(CoefficientsNames.Acu100, 172);
        }
    }
}
