/*
 * Decodes a fixed 254-byte setup frame into typed properties and returns them as a flat list of
 * (value, name) pairs for display. The constructor reads the frame field by field in a fixed order
 * and hands a nested slice to CountersContainerPvm. ValuesToShow later reads the properties the
 * constructor set. A null frame produces an instance whose properties keep their defaults, and the
 * display list copes with that by skipping null arrays and a null counters block.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using System;
using System.Collections.Generic;
using Telbetor.Devices.Interfaces;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    /// <summary>
    /// Klasa reprezentująca kontener konfiguracji dla PVM.
    /// </summary>
    public class SetupContainerPvm : SetupContainerBase
    {
        /// <summary>
        /// Frame layout, in order: three 6-byte MAC addresses, 6 free bytes, two UInt16 calibration
        /// day counts (28 bytes so far), the counters block, the safety-lock id and value (3
        /// bytes), a 2-byte auto-zero flag, two floats (8), free bytes, and a closing UInt16 CRC.
        /// BinaryReader reads multi-byte values little-endian.
        /// </summary>
        public SetupContainerPvm(byte[] frame) : base()
        {
            // A null frame returns before any read, so the MAC arrays and CountersContainer stay
            // null and the numeric properties stay zero.
            if(frame == null) { return; }
            // Any length other than 254 is rejected, because every later field position assumes
            // the full frame is present.
            if (frame.Length != Size) {  throw new ArgumentOutOfRangeException(); }
            // The reader and writer share one stream: the frame is written into it and then read
            // back from it.
            MemoryStream mStream = new MemoryStream();
            BinaryReader bReader = new BinaryReader(mStream);
            BinaryWriter bWriter = new BinaryWriter(mStream);
            bWriter.Write(frame);           
            // Writing leaves the position at the end of the stream, so without this rewind the
            // first read would find no data.
            mStream.Position = 0;           
            MacAddressLAN = bReader.ReadBytes(6);
            MacAddressWIFI = bReader.ReadBytes(6);
            MacAddressUSB = bReader.ReadBytes(6);
            Free01 = bReader.ReadBytes(6);
            TimeOfLastCalibrationDaysFrom2000 = bReader.ReadUInt16();
            TimeOfNextCalibrationDaysFrom2000 = bReader.ReadUInt16();
            CountersContainer = new CountersContainerPvm(bReader.ReadBytes(CountersContainerPvm.Size));
            SafetyLockIdValue = bReader.ReadUInt16();
            SafetyLockUcValue = bReader.ReadByte();
            // Any non-zero 16-bit value counts as on; only 0 gives false.
            StateAutoZeroOn = bReader.ReadUInt16() > 0 ? true : false;
            AutoZeroRcontMinus = bReader.ReadSingle();
            AutoZeroRcontPlus = bReader.ReadSingle();
            // Free03 takes the bytes between the auto-zero floats and the final 2-byte CRC. Its
            // length is 254 − 28 − counters size − 3 − 2 − 8 − 2, which is 211 minus
            // CountersContainerPvm.Size. This puts the CRC on the last two bytes of the frame.
            Free03 = bReader.ReadBytes(Size - 28 - CountersContainerPvm.Size - 3 - 2 - 8 - 2);
            CRC = bReader.ReadUInt16();
        }

        /// <summary>
        /// Adres MAC połączenia Lan
        /// </summary>
        public byte[] MacAddressLAN { get; set; }

        /// <summary>
        /// Adres MAC połączenia WIFI
        /// </summary>
        public byte[] MacAddressWIFI { get; set; }

        /// <summary>
        /// Adres MAC połączenia USB
        /// </summary>
        public byte[] MacAddressUSB { get; set; }

        /// <summary>
        /// Instancja zawierająca liczniki.
        /// </summary>
        public CountersContainerPvm CountersContainer { get; set; }

        /// <summary>
        /// Id Wartości błędu Safety Lock.
        /// </summary>
        public UInt16 SafetyLockIdValue { get; private set; }

        /// <summary>
        /// Wartość  błędu Safety Lock.
        /// </summary>
        public byte SafetyLockUcValue { get; private set; }

        /// <summary>
        /// Stan włączenia autozera.
        /// </summary>
        public bool StateAutoZeroOn { get; set; }

        /// <summary>
        /// Wartość skalibrowana minusowa autozera.
        /// </summary>
        public float AutoZeroRcontMinus { get; set; }

        /// <summary>
        /// Wartość skalibrowana dodatnia autozera.
        /// </summary>
        public float AutoZeroRcontPlus { get; set; }

        /// <summary>
        /// Rozmiar kontenera.
        /// </summary>
        public static int Size { get { return 254; } }

        /// <summary>
        /// Builds the pairs in display order, which differs from frame order: the next calibration
        /// comes before the last one, and Free01, Free03 and CRC are left out.
        /// </summary>
        private List<Tuple<object, string>> CreateValuesToShowList()
        {
            List<Tuple<object, string>> valuesToShow = new List<Tuple<object, string>>();
            valuesToShow.Add(Tuple.Create((object)TimeOfNextCalibrationDaysFrom2000, (nameof(TimeOfNextCalibrationDaysFrom2000))));
            valuesToShow.Add(Tuple.Create((object)TimeOfLastCalibrationDaysFrom2000, (nameof(TimeOfLastCalibrationDaysFrom2000))));
            
            // Each MAC byte becomes its own entry under the shared property name, so a 6-byte
            // address adds six pairs; a null array adds none.
            foreach (var module in MacAddressLAN ?? new byte[0])
                valuesToShow.Add(Tuple.Create((object)module, nameof(MacAddressLAN)));
            foreach (var module in MacAddressWIFI ?? new byte[0])
                valuesToShow.Add(Tuple.Create((object)module, nameof(MacAddressWIFI)));
            foreach (var module in MacAddressUSB ?? new byte[0])
                valuesToShow.Add(Tuple.Create((object)module, nameof(MacAddressUSB)));

            // Counters are listed only when the block exists, which is not the case after a null
            // frame.
            if (CountersContainer != null)
            {
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfPowersUp, (nameof(CountersContainer.NumberOfPowersUp))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresDiodeTestForward, (nameof(CountersContainer.NumberOfMeasuresDiodeTestForward))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresDiodeTestReverse, (nameof(CountersContainer.NumberOfMeasuresDiodeTestReverse))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRcont, (nameof(CountersContainer.NumberOfMeasuresRcont))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresIsc, (nameof(CountersContainer.NumberOfMeasuresIsc))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRiso, (nameof(CountersContainer.NumberOfMeasuresRiso))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresIu, (nameof(CountersContainer.NumberOfMeasuresIu))));
                valuesToShow.Add(Tuple.Create((object)CountersContainer.NumberOfMeasuresRisoPv, (nameof(CountersContainer.NumberOfMeasuresRisoPv))));
            }

            // The raw id is boxed as IdValueEnum, so the display receives the enum value rather
            // than a bare number.
            valuesToShow.Add(Tuple.Create((object)(IdValueEnum)SafetyLockIdValue, (nameof(SafetyLockIdValue))));
            valuesToShow.Add(Tuple.Create((object)SafetyLockUcValue, (nameof(SafetyLockUcValue))));
            valuesToShow.Add(Tuple.Create((object)StateAutoZeroOn, (nameof(StateAutoZeroOn))));
            valuesToShow.Add(Tuple.Create((object)AutoZeroRcontMinus, (nameof(AutoZeroRcontMinus))));
            valuesToShow.Add(Tuple.Create((object)AutoZeroRcontPlus, (nameof(AutoZeroRcontPlus))));
            return valuesToShow;
        }

        /// <summary>
        /// A new list is built on every read, so it reflects the property values at that moment.
        /// </summary>
        public override List<Tuple<object, string>> ValuesToShow => CreateValuesToShowList();
    }
}
