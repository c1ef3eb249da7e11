/*
 * Turns the text frames of a LoRa reply into parallel arrays describing fast-log sample counts.
 * Each hex string becomes a frame container. Only frames that decoded correctly, are not requests,
 * carry this frame type and have a long enough payload are read. They fill slot j, which counts
 * accepted frames rather than frame position, so every array shares that index.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa
{
    /// <summary>
    /// Decodes the fast-log sample-count reply: 4 serial bytes, count, first address and a memory
    /// status byte.
    /// </summary>
    public class FastLogSamplesContainer
    {

        public const byte FrameType = 0x66;

        /// <summary>
        /// 4 serial bytes + 2 count + 2 first address + 1 status = 9; with fewer bytes, the
        /// ReadUInt16/ReadByte calls would run past the end of the stream and throw.
        /// </summary>
        public const int MinPayloadLength = 9;

        /// <summary>
        /// Counts of 1200 or more are treated as invalid.
        /// </summary>
        private const int MaxSamplesCount = 1200;

        public String[] Transmitter { get; private set; }
        public UInt16[] NumberOfSamples { get; private set; }
        public Boolean[] Result { get; private set; }
        public UInt16[] AdressOfFirstSample { get; private set; }
        public byte[] ResultMemory { get; private set; }
        public Single[] Rssi { get; private set; }
        public Single[] Snr { get; private set; }

        public LoRaAnswerContainer LoRaAnswerContainer { get; private set; }

        public FastLogSamplesContainer(LoRaAnswerContainer loRaAnswerContainer)
        {
            LoRaAnswerContainer = loRaAnswerContainer;
            if (!loRaAnswerContainer.Result) return;
            if (LoRaAnswerContainer.TextReturnValue is null) return;
            if (LoRaAnswerContainer.TextReturnValue.Length == 0) return;

            // więcej niż jedna ramka na pojedyncze żądanie od urządzenia?
            var frames = new List<IRM1.LoRa.Container.CommunicationFrameContainer>();

            foreach (var value in LoRaAnswerContainer.TextReturnValue)
                frames.Add(new(value));

            var j = 0;

            // Arrays are sized to all received frames, so slots past the last accepted frame keep
            // their defaults of null, 0 or false.
            Transmitter = new string[frames.Count];
            NumberOfSamples = new UInt16[frames.Count];
            Result = new Boolean[frames.Count];
            AdressOfFirstSample = new UInt16[frames.Count];
            ResultMemory = new byte[frames.Count];
            Rssi = new float[frames.Count];
            Snr = new float[frames.Count];

            foreach (var frame in frames)
            {
                if (frame.Result
                    && frame.RequestResponse != IRM1.LoRa.Enums.RequestResponseType.Request
                    && frame.Payload.Length >= MinPayloadLength
                    && frame.FrameType == FrameType)
                {
                    var result = true;

                    // The payload is written, then the stream is rewound so the reader starts at
                    // byte 0; without the rewind, the first read would hit the end of the stream.
                    var stream = new MemoryStream();
                    var bin = new BinaryReader(stream);
                    var writer = new BinaryWriter(stream);

                    writer.Write(frame.Payload);
                    stream.Position = 0;

                    Transmitter[j] = IRM1Converter.SerialNumberFromFramePayloadToString(bin.ReadBytes(4));
                    // BinaryReader reads low byte first, so payload bytes 0x10 0x00 give 16
                    // samples.
                    NumberOfSamples[j] = bin.ReadUInt16();
                    AdressOfFirstSample[j] = bin.ReadUInt16();
                    ResultMemory[j] = bin.ReadByte();

                    // Zero samples, an oversized count or a first address of 0xFFFF all mark the
                    // reply as unusable.
                    result = (NumberOfSamples[j] != 0) && (NumberOfSamples[j] < MaxSamplesCount) && (AdressOfFirstSample[j] != 0xFFFF);

                    // For example, count 16, address 0x0000 and status 6 give true; the same reply
                    // with status 5 gives false.
                    Result[j] = result && (ResultMemory[j] == 6);
                    // Signal parameters must hold two entries per accepted frame; text that fails
                    // to parse becomes NaN rather than throwing.
                    Rssi[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j], out float parsedRssi) ? parsedRssi : float.NaN;
                    Snr[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j + 1], out float parsedSnr) ? parsedSnr : float.NaN;

                    j++;
                }
            }
        }
    }
}
