/*
 * Decodes fast-log measurement replies into parallel arrays of transmitter, date, irradiation, two
 * temperatures, flags, a memory status byte, RSSI and SNR. Text answers are parsed into
 * CommunicationFrameContainer frames. Only frames that pass the CRC check, are not requests, have
 * type 0x46 and carry at least 22 payload bytes are read. Accepted frames fill the arrays from
 * index 0, leaving later slots at their defaults, and the j-th accepted frame takes signal entries
 * 2j and 2j+1.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    public class FastLogMeasurementsContainer
    {

        public const byte FrameType = 0x46;
        /// <summary>
        /// 22 bytes: 4 for the serial, 8 for the date, 2 for irradiation, 2 + 2 for the
        /// temperatures, 2 for flags, 1 fast-log flag byte and 1 memory status byte.
        /// </summary>
        public const int MinPayloadLength = 22;

        public String[] Transmitter { get; private set; }
        public DateTime[] Date { get; private set; }
        public Double[] Irradiation { get; private set; }
        public Double[] TemperatureA { get; private set; }
        public Double[] TemperaturePv { get; private set; }
        public UInt16[] Flags { get; private set; }
        public Boolean[] Result { get; set; } // flaga określająca czy można spytać urządzenie i uzyskać pomiar np. trwały, póżniej
        public byte[] ResultMemory { get; set; }
        private Byte[] FlagsFastLog { get; set; }
        public Single[] Rssi { get; private set; }
        public Single[] Snr { get; private set; }

        public LoRaAnswerContainer LoRaAnswerContainer { get; private set; }

        public FastLogMeasurementsContainer(LoRaAnswerContainer loRaAnswerContainer)
        {
            LoRaAnswerContainer = loRaAnswerContainer;
            // On a failed or empty answer, every array stays null.
            if (!loRaAnswerContainer.Result) return;
            if (LoRaAnswerContainer.TextReturnValue is null) return;
            if (LoRaAnswerContainer.TextReturnValue.Length == 0) return;

            // więcej niż jedna ramka na pojedyncze żądanie od urządzenia?
            var frames = new List<IRM1.LoRa.Container.CommunicationFrameContainer>();

            foreach (var value in LoRaAnswerContainer.TextReturnValue)
                frames.Add(new(value));

            var j = 0;

            Transmitter = new string[frames.Count];
            Date = new DateTime[frames.Count];
            Irradiation = new Double[frames.Count];
            TemperatureA = new Double[frames.Count];
            TemperaturePv = new Double[frames.Count];
            Flags = new UInt16[frames.Count];
            FlagsFastLog = new Byte[frames.Count];
            Result = new Boolean[frames.Count];
            ResultMemory = new byte[frames.Count];
            Rssi = new float[frames.Count];
            Snr = new float[frames.Count];

            foreach (var frame in frames)
            {
                if (frame.Result
                    && frame.RequestResponse != IRM1.LoRa.Enums.RequestResponseType.Request
                    && frame.FrameType == FrameType
                    && frame.Payload.Length >= MinPayloadLength)
                {
                    var dateResult = true;

                    var stream = new MemoryStream();
                    var bin = new BinaryReader(stream);
                    var writer = new BinaryWriter(stream);

                    writer.Write(frame.Payload);
                    stream.Position = 0;

                    Transmitter[j] = IRM1Converter.SerialNumberFromFramePayloadToString(bin.ReadBytes(4));
                    // A timestamp outside DateTimeOffset's range is caught so that the rest of the
                    // payload is still read. In that case the date becomes DateTime.MaxValue and
                    // this entry's Result is false.
                    try
                    {
                        Date[j] = DateTimeOffset.FromUnixTimeMilliseconds(bin.ReadInt64()).DateTime;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        // gdyby był jakiś błąd z datą, to ustawiam datę odczytu jako maks date?
                        dateResult = false;
                        Date[j] = DateTime.MaxValue;
                    }
                    
                    // Irradiation is stored as the raw unsigned value, without scaling.
                    Irradiation[j] = bin.ReadUInt16();
                    // Temperatures are signed hundredths, so a raw 2534 gives 25.34 and a raw -150
                    // gives -1.5. IntMaxToNan is applied to the raw value before the division.
                    TemperatureA[j] = IRM1Converter.IntMaxToNan(bin.ReadInt16())/100.0;
                    TemperaturePv[j] = IRM1Converter.IntMaxToNan(bin.ReadInt16())/100.0;
                    Flags[j] = bin.ReadUInt16();
                    FlagsFastLog[j] = bin.ReadByte();
                    ResultMemory[j] = bin.ReadByte();
                    // True only when the date decoded and the memory status byte equals 6.
                    // ResultMemory keeps the raw byte either way.
                    Result[j] = dateResult && ResultMemory[j] == 6;
                    // Unparsable signal text becomes NaN, and parsing uses the current culture.
                    Rssi[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j], out float parsedRssi) ? parsedRssi : float.NaN;
                    Snr[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j + 1], out float parsedSnr) ? parsedSnr : float.NaN;
                    j++;
                }
            }
        }
    }
}
