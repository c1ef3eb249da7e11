/*
 * Parses the measurement board's setup block from a byte frame into typed fields: counters,
 * calibration day counts, three MAC addresses, auto-zero values and state, and a CRC. The
 * constructor reads the fields in a fixed order from a stream over the frame, so each field's
 * offset is set by the sizes of the fields before it. The bytes between the used fields are kept
 * in the Free fields. GetSetup fetches the block in two pages of PageFrameSize bytes, and
 * ValuesToShow flattens the parsed values into labelled pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.MeasBoard
{
    public class SetupContainer : Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.SetupContainerBase
    {
        public SetupContainer(byte[] frame)
        {
            // Only a frame of exactly Size bytes is accepted; a shorter or longer frame throws
            // before any parsing.
            if (frame.Length != Size)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The frame is written into a MemoryStream and the position is rewound to 0 so the
            // reader starts at the first byte. BinaryReader decodes the UInt16 and Single fields
            // as little-endian.
            var stream = new MemoryStream();
            var reader = new BinaryReader(stream);
            var writer = new BinaryWriter(stream);
            writer.Write(frame);
            stream.Seek(0, SeekOrigin.Begin);

            CountersContainer = new CountersContainer(reader.ReadBytes(CountersContainer.Size)); // 0-9
            Free00 = reader.ReadBytes(4); // 10-13
            TimeOfNextCalibrationDaysFrom2000 = reader.ReadUInt16(); // 14-15
            MacAddressLAN = reader.ReadBytes(6); // 16-21
            MacAddressWIFI = reader.ReadBytes(6); // 22-27
            MacAddressUSB = reader.ReadBytes(6); // 28-33
            Free01 = reader.ReadBytes(6); // 34-39
            AutoZeroRx = reader.ReadSingle(); // 40-43
            AutoZeroRcontMinus = reader.ReadSingle(); // 44-47
            AutoZeroRcontPlus = reader.ReadSingle(); // 48-51
            // Any non-zero byte counts as auto-zero on.
            StateAutoZeroOn = reader.ReadByte() > 0; // 52
            Free02 = reader.ReadBytes(1); // 53
            TimeOfLastCalibrationDaysFrom2000 = reader.ReadUInt16(); // 54-55
            Free03 = reader.ReadBytes(166); // 56-221
            CRC = reader.ReadUInt16(); // 222-223
        }

        public static Int32 Size
        {
            get
            {
                return 254;
            }
        }

        public static Int32 PageFrameSize
        {
            get
            {
                // Half the block, 127 bytes, which is the size of each page that GetSetup
                // requests.
                return (SetupContainer.Size / 2);
            }
        }

        public CountersContainer CountersContainer
        {
            get;
            set;
        }

        public Single AutoZeroRx
        {
            get;
            set;
        }

        public Single AutoZeroRcontMinus
        {
            get;
            set;
        }

        public Single AutoZeroRcontPlus
        {
            get;
            set;
        }

        public bool StateAutoZeroOn
        {
            get;
            set;
        }

        public Byte[] MacAddressLAN
        {
            get;
            set;
        }
        public Byte[] MacAddressWIFI
        {
            get;
            set;
        }
        public Byte[] MacAddressUSB
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt on every ValuesToShow access. Each MAC array adds one entry per byte under the
        /// same label. For a parsed frame, the list therefore holds 6 scalar entries, 18 MAC
        /// entries and the power-up count, 25 entries in all.
        /// </summary>
        private List<Tuple<object, string>> CreateValuesToShowList()
        {
            var result = new List<Tuple<object, string>>();

            result.Add(Tuple.Create<object, string>(this.TimeOfNextCalibrationDaysFrom2000, "TimeOfNextCalibrationDaysFrom2000"));
            result.Add(Tuple.Create<object, string>(this.TimeOfLastCalibrationDaysFrom2000, "TimeOfLastCalibrationDaysFrom2000"));
            result.Add(Tuple.Create<object, string>(this.AutoZeroRx, "AutoZeroRx"));
            result.Add(Tuple.Create<object, string>(this.AutoZeroRcontMinus, "AutoZeroRcontMinus"));
            result.Add(Tuple.Create<object, string>(this.AutoZeroRcontPlus, "AutoZeroRcontPlus"));
            result.Add(Tuple.Create<object, string>(this.StateAutoZeroOn, "StateAutoZeroOn"));
            foreach (var d in this.MacAddressLAN)
            {
                result.Add(Tuple.Create<object, string>(d, "MacAddressLAN"));
            }
            foreach (var d in this.MacAddressWIFI)
            {
                result.Add(Tuple.Create<object, string>(d, "MacAddressWIFI"));
            }
            foreach (var d in this.MacAddressUSB)
            {
                result.Add(Tuple.Create<object, string>(d, "MacAddressUSB"));
            }

            result.Add(Tuple.Create<object, string>(this.CountersContainer.NumberOfPowersUp, "NumberOfPowersUp"));

            return result;

        }

        public override List<Tuple<object, string>> ValuesToShow => CreateValuesToShowList();
    }
}
