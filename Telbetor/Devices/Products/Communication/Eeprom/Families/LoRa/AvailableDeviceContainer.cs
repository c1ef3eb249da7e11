/*
 * Turns the text answers of an available-devices query into arrays of serial number, RSSI and SNR,
 * one entry per device. Each answer string is parsed as a frame. Only frames that pass the CRC
 * check, are not requests, have type 0x48 and carry at least four payload bytes are stored.
 */
using System;
using System.Collections.Generic;
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Container;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;

public class AvailableDeviceContainer
{

    public const byte FrameType = 0x48;
    public const int MinPayloadLength = 4;

    public String[] AvailableDevices { get; private set; }
    public Single[] Rssi { get; private set; }
    public Single[] Snr { get; private set; }

    public LoRaAnswerContainer LoRaAnswerContainer { get; private set; }

    public AvailableDeviceContainer(LoRaAnswerContainer loRaAnswerContainer)
    {
        LoRaAnswerContainer = loRaAnswerContainer;
        // On a failed or empty answer, the three arrays stay null.
        if (!loRaAnswerContainer.Result) return;
        if (LoRaAnswerContainer.TextReturnValue is null) return;
        if (LoRaAnswerContainer.TextReturnValue.Length == 0) return;

        var frames = new List<CommunicationFrameContainer>();

        foreach (var value in LoRaAnswerContainer.TextReturnValue)
            frames.Add(new CommunicationFrameContainer(value));

        var j = 0;

        // The arrays are sized to the total number of frames, and accepted frames are packed from
        // index 0. Slots after the last accepted frame keep null or 0.
        AvailableDevices = new string [frames.Count];
        Rssi = new float [frames.Count];
        Snr = new float[frames.Count];

        foreach (var frame in frames)
        {

            if (frame.Result
                && frame.RequestResponse != IRM1.LoRa.Enums.RequestResponseType.Request
                && frame.FrameType == FrameType
                && frame.Payload.Length >= MinPayloadLength)
            {
                AvailableDevices[j] = IRM1Converter.SerialNumberFromFramePayloadToString(frame.Payload);
                // Signal parameters are indexed by the count of accepted frames, not by frame
                // position: entries 2j and 2j+1 hold the RSSI and SNR of the j-th accepted frame.
                Rssi[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j], out float parsedRssi) ? parsedRssi : float.NaN;
                Snr[j] = float.TryParse(LoRaAnswerContainer.TextReturnSignalParameters[2 * j + 1], out float parsedSnr) ? parsedSnr : float.NaN;
                j++;
            }
        }
    }


}
