/*
 * Decodes replies to the date request into arrays of transmitter serial, device date, RSSI and
 * SNR. Each text answer becomes a CommunicationFrameContainer. Frames that pass the CRC check, are
 * not requests, carry type 0x6E and have at least twelve payload bytes are accepted. Each is read
 * as a four-byte serial followed by a little-endian Int64 of Unix milliseconds. Accepted frames
 * fill the arrays from index 0, so entries beyond the accepted count keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    public class DateContainer
    {
        private const int MinPayloadLength = 12;
        private readonly byte FrameType = 0x6E;

        public String[] Transmitter { get; private set; }
        public DateTime[] Date { get; private set; }
        public Single[] Rssi { get; private set; }
        public Single[] Snr { get; private set; }

        public LoRaAnswerContainer LoRaAnswerContainer { get; private set; }

        public DateContainer(LoRaAnswerContainer loRaAnswerContainer)
        {
            LoRaAnswerContainer = loRaAnswerContainer;
            // Returns with every array null when the answer failed or held no text.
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
            Rssi = new float[frames.Count];
            Snr = new float[frames.Count];

            foreach (var frame in frames)
            {
                // Result is tested first, so Payload is not read on a frame whose decode stopped
                // before setting it.
                if (frame.Result
                    && frame.RequestResponse != IRM1.LoRa.Enums.RequestResponseType.Request
                    && frame.Payload.Length >= MinPayloadLength
                    && frame.FrameType == FrameType)
                {
                    var stream = new MemoryStream();
                    var bin = new BinaryReader(stream);
                    var writer = new BinaryWriter(stream);

                    writer.Write(frame.Payload);
                    stream.Position = 0;

                    Transmitter[j] = IRM1Converter.SerialNumberFromFramePayloadToString(bin.ReadBytes(4));
                    // The DateTime taken from the DateTimeOffset is the UTC clock value with an
                    // unspecified kind. An out-of-range millisecond value throws
                    // ArgumentOutOfRangeException out of this constructor.
                    Date[j] = DateTimeOffset.FromUnixTimeMilliseconds(bin.ReadInt64()).DateTime;
                    Rssi[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j], out float parsedRssi) ? parsedRssi : float.NaN;
                    Snr[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j + 1], out float parsedSnr) ? parsedSnr : float.NaN;
                    j++;
                }
            }            
        }
    }
}
