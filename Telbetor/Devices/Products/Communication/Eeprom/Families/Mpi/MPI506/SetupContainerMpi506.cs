/*
 * Decodes the device setup block into typed fields and lists them for display. The constructor
 * reads the fields in layout order with a little-endian BinaryReader. It passes the counters slice
 * to CountersContainerMpi506 and reads a two-byte CRC last. A null frame gives an empty container
 * whose other fields keep their default values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506
{
    public class SetupContainerMpi506 : SetupContainerBase
    {
        /// <summary>
        /// Flag masks within Flags; the two Bluetooth masks choose the label that the display list
        /// adds.
        /// </summary>
        private readonly uint _setupFlagsBluetoothOff = 0x00000008;
        private readonly uint _setupFlagsBluetoothMem = 0x00000040;
        private readonly uint _setupFlagsRcontRxAutozeroOn = 0x20000000;
        public SetupContainerMpi506(byte[] frame)
        {
            // A null frame still gets a four-byte Pin and a counters container built from null, so
            // CreateValuesToShowList can run without a null check.
            if (frame == null)
            {
                Pin = new byte[4];
                CountersContainer = new CountersContainerMpi506(null);
                return;
            }
            // Only an exact Size-byte frame is accepted; any other length throws before anything
            // is read.
            if (frame.Length != Size) throw new ArgumentOutOfRangeException();

            var ms = new MemoryStream();
            var reader = new BinaryReader(ms);
            var writer = new BinaryWriter(ms);
            writer.Write(frame);
            // The writer leaves the stream at its end, so it has to be rewound before reading.
            ms.Position = 0;

            Flags = reader.ReadUInt32();
            AutoOffTimeout = reader.ReadUInt16();
            Free00 = reader.ReadBytes(6);
            Pin = reader.ReadBytes(4);
            TimeOfNextCalibrationDaysFrom2000 = reader.ReadUInt16();
            // The fields before the counters take 226 bytes in total, including the reserved
            // blocks of 6, 120 and 72 bytes.
            Free01 = reader.ReadBytes(120);
            FlagsMeasureGlobal = reader.ReadUInt32();
            AutoZeroRcont = reader.ReadSingle();
            MemoryBank = reader.ReadByte();
            MemoryCell = reader.ReadByte();
            AutoZeroRx = reader.ReadSingle();
            RisoPair = reader.ReadUInt16();
            Free02 = reader.ReadBytes(9 * 8);
            // The counters slice is CountersContainerMpi506.Size bytes long; the CRC is read from
            // the bytes after it.
            CountersContainer = new CountersContainerMpi506(reader.ReadBytes(CountersContainerMpi506.Size));
            CRC = reader.ReadUInt16();
        }

        /// <summary>
        /// Must match the byte count that GetSetup requests from the device.
        /// </summary>
        public static int Size => 254;

        /// <summary>
        ///   <para>0x00000001 Blokada przycisku  START
        /// ENSETUPSTARTLOCK     =
        /// </para>
        ///   <para>0x00000100 Blokada przycisku  ESC 
        /// ENSETUPESCLOCK       =
        /// </para>
        ///   <para>0x00000010 Blokada dolnej listwy L,N
        /// ENSETUPLNLOCK        =
        /// </para>
        ///   <para>0x00020000 Autotest 
        /// ENSETUPAUTOTEST      =
        /// </para>
        ///   <para>0x00000008 Bluetooth PANEL_OFF
        /// ENSETUPBLUETOOTHOFF  =
        /// </para>
        ///   <para>0x00000040 Bluetooth MEM
        /// ENSETUPBLUETOOTHMEM  =
        /// 0x20000000 = 1:   Wlacz autozero RCONT + Rx
        /// ENSETUP_RCONT_RX_AUTOZERO
        /// 0x200  Blokada autoOff
        /// ENSETUP_LOCK_SLEEP_FUNCTION
        /// 0x100  Tryb sieciowy
        /// ENSETUP_LOW_MAIN_POWER
        /// </para>
        /// </summary>
        public uint Flags { get; set; }
        /// <summary>
        /// Gałąź wynikowa
        /// 0x00000001 Odnieś wynik do L1-PE
        /// ENSETUPBRANCHL1PE   =
        /// 0x00000002 Odnieś wynik do L2-PE
        /// ENSETUPBRANCHL2PE   =
        /// 0x00000004 Odnieś wynik do L3-PE
        /// ENSETUPBRANCHL3PE   =
        /// 0x00000008 Odnieś wynik do NPE
        /// ENSETUPBRANCHNPE    =
        /// 0x00000010 Odnieś wynik do L1(2)-N
        /// ENSETUPBRANCHL1L2N  =
        /// 0x00000020 Odnieś wynik do wszystkich pętli
        /// ENSETUPBRANCHALL    =
        /// Gaszenie części wskazań
        /// 0x00010000 Wyłącz bargraf
        /// ENSETUPBARGRAPHDIS  =
        /// 0x00020000 Wyłącz f/Tr (f/Tw)
        /// ENSETUPBALANCEDIS   =
        /// </summary>
        public uint FlagsMeasureGlobal { get; set; }
        public byte[] Pin { get; set; }
        public ushort AutoOffTimeout { get; set; }
        public CountersContainerMpi506 CountersContainer { get; set; }
        public float AutoZeroRx { get; set; }
        public float AutoZeroRcont { get; set; }
        public byte MemoryBank { get; set; }
        public byte MemoryCell { get; set; }
        public ushort RisoPair { get; set; }

        /// <summary>
        /// True when bit 0x20000000 of Flags is set.
        /// </summary>
        public bool RcontRxAutoZeroEnable => (Flags & _setupFlagsRcontRxAutozeroOn) != 0;

        List<Tuple<object, string>> CreateValuesToShowList()
        {
            var result = new List<Tuple<object, string>>();
            // Appends ": REM" when neither Bluetooth bit is set, and ": MEM" when the MEM bit is
            // set. For example, 0 gives "0: REM", 0x48 gives "72: MEM" and 0x08 alone gives just
            // "8".
            result.Add(Tuple.Create<object, string>(Flags + ((Flags & _setupFlagsBluetoothOff) == 0 && (Flags & _setupFlagsBluetoothMem) == 0 ? ": REM" : "") + ((Flags & _setupFlagsBluetoothMem) > 0 ? ": MEM" : ""), "Flags"));
            result.Add(Tuple.Create<object, string>(AutoOffTimeout, "AutoOffTimeout"));
            // Adds one entry per Pin byte, each with the label "Pin"; the null-frame case
            // therefore gives four zero entries.
            foreach (var item in Pin)
            {
                result.Add(Tuple.Create<object, string>(item, "Pin"));
            }
            result.Add(Tuple.Create<object, string>(TimeOfNextCalibrationDaysFrom2000, "TimeOfNextCalibrationDaysFrom2000"));
            result.Add(Tuple.Create<object, string>(FlagsMeasureGlobal, "FlagsMeasureGlobal"));
            result.Add(Tuple.Create<object, string>(AutoZeroRcont, "AutoZeroRcont"));
            result.Add(Tuple.Create<object, string>(MemoryBank, "MemoryBank"));
            result.Add(Tuple.Create<object, string>(MemoryCell, "MemoryCell"));
            result.Add(Tuple.Create<object, string>(AutoZeroRx, "AutoZeroRx"));
            result.Add(Tuple.Create<object, string>(RisoPair, "RisoPair"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfPowersUp, "NumberOfPowersUp"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresRcd, "NumberOfMeasuresRcd"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresRcont, "NumberOfMeasuresRcont"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresRe, "NumberOfMeasuresRe"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresRiso, "NumberOfMeasuresRiso"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresZlnZlpe, "NumberOfMeasuresZlnZlpe"));
            result.Add(Tuple.Create<object, string>(CountersContainer.NumberOfMeasuresZlpeRcd, "NumberOfMeasuresZlpeRcd"));
            return result;
        }
        /// <summary>
        /// The list is rebuilt on every read, so it always reflects the current property values.
        /// </summary>
        public override List<Tuple<object, string>> ValuesToShow => CreateValuesToShowList();
    }
}
