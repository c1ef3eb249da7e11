/*
 * Sends IRM1 requests over LoRa. Each method packs its arguments into a payload, wraps it in a
 * CommunicationFrameContainer marked as a request, and passes the frame's hex text to the
 * inherited SendLoRaP2P. The resulting LoRaAnswerContainer is returned unparsed, and callers
 * decode it with classes such as DateContainer, AvailableDeviceContainer and
 * FastLogMeasurementsContainer. The fixed payload buffers are sized for a four-byte serial payload
 * from IRM1Converter, which is also how those containers read the transmitter back.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa;
using Telbetor.Security;
using System;
using System.Linq;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.Lora
{
    using Enums = Telbetor.Devices.Products.Communication.Eeprom.Families.IRM1.LoRa.Enums;

    public class IRM1LoRaSerialPortCommunication<TFrameBuilder> : LoRaSerialPortCommunication<TFrameBuilder>
        where TFrameBuilder : IRM1LoRaFrameBuilder, new()
    {
        internal LoRaAnswerContainer GetIdentification()
        {
            // With no payload the request frame is five bytes: length, request marker, frame type
            // and CRC.
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.Identification, null);
            return SendLoRaP2P(request.Packet);

        }

        internal LoRaAnswerContainer GetAvailableDevices()
        {
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.GetAvailableDevices, null);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer GetTemporaryMemoryLastSavedAddress(string transmitter)
        {
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, 0x74,
                IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray());
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetPairing(string transmitter, string receiver)
        {
            // The payload is the transmitter serial followed by the receiver serial. SetConnected,
            // SetDisconnected and SetPairingForgot use the same order and differ from this method
            // only in frame type.
            var arguments = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter)
                .Concat(IRM1Converter.SerialNumberFromStringToFramePayload(receiver)).ToArray();
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetPairing, arguments);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetConnected(string transmitter, string receiver)
        {
            var arguments = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter)
                .Concat(IRM1Converter.SerialNumberFromStringToFramePayload(receiver)).ToArray();
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetConnected, arguments);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetDisconnected(string transmitter, string receiver)
        {
            var arguments = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter)
                .Concat(IRM1Converter.SerialNumberFromStringToFramePayload(receiver)).ToArray();
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetDisconnected, arguments);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetPairingForgot(string transmitter, string receiver)
        {
            var arguments = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter)
                .Concat(IRM1Converter.SerialNumberFromStringToFramePayload(receiver)).ToArray();
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetPairingForgot, arguments);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer GetCurrentMeasurrment(string transmitter)
        {
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.GetCurrentMemoryMeasure,
                IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray());
            // This method, SetMode, GetFastLogNoOfSamples and GetFastLogMemoryMeasurements pass an
            // extra numeric argument to SendLoRaP2P. The other methods call it with the packet
            // alone.
            return SendLoRaP2P(request.Packet, 750);
        }

        internal LoRaAnswerContainer GetDate(string transmitter)
        {
            // 0x6E is the same frame type that DateContainer accepts in replies.
            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, 0x6E,
                IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray());
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetDate(string transmitter, long date)
        {
            // Twelve bytes: the serial first, then the eight bytes of the long.
            var framePayload = new byte[12];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);

            // BitConverter emits the long in the machine's byte order, which is little-endian on
            // common .NET platforms.
            var dateInMicrosecond = BitConverter.GetBytes(date);

            Array.Copy(dateInMicrosecond, 0, framePayload, serialNumber.Length, dateInMicrosecond.Length);

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetDate, framePayload);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer SetMode(string transmitter,
            byte mode)
        {
            // Five bytes: the serial, then the single mode byte directly after it.
            var framePayload = new byte[5];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);
            
            framePayload[serialNumber.Length] = mode; // tryb

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.SetMode, framePayload);
            return SendLoRaP2P(request.Packet, 500);
        }

        internal LoRaAnswerContainer GetFastLogNoOfSamples(string transmitter, long startDate, long endDate)
        {
            // Twenty bytes: the serial, then the start date and then the end date, eight bytes
            // each in BitConverter byte order.
            var framePayload = new byte[20];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);

            var startDateInMicrosecond = BitConverter.GetBytes(startDate);
            var endDateInMicrosecond = BitConverter.GetBytes(endDate);

            Array.Copy(startDateInMicrosecond, 0, framePayload, serialNumber.Length, startDateInMicrosecond.Length);
            // The end date starts right after the start date, at the serial length plus 8. For a
            // four-byte serial that is offset 12, and it fills bytes 12 to 19.
            Array.Copy(endDateInMicrosecond, 0, framePayload, serialNumber.Length + startDateInMicrosecond.Length, endDateInMicrosecond.Length);

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.GetFastLogNoOfSamples, framePayload);
            return SendLoRaP2P(request.Packet, 500);
        }

        internal LoRaAnswerContainer GetFastLogMemoryMeasurements(string transmitter, ushort adress)
        {
            // Six bytes: the serial, then the 16-bit address low byte first. For example, address
            // 0x0102 is written as 0x02 and then 0x01.
            var framePayload = new byte[6];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);
            
            // adres w fast log
            framePayload[serialNumber.Length] = (byte)(adress & 0xFF);
            framePayload[serialNumber.Length+1] = (byte)((adress>>8) & 0xFF);

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, (byte)Enums.LoRaAnswerType.GetFastLogMemoryMeasurements, framePayload);
            return SendLoRaP2P(request.Packet, 500);
        }

        internal LoRaAnswerContainer GetNonVolatileMemoryMeasurments(string transmitter, byte bank, ushort cell)
        {
            // Seven bytes: the serial, the bank byte, then the cell number low byte first.
            var framePayload = new byte[7];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);

            // parametry, które opisują gdzie ma być pobrany pomiar z trwałej pamięci
            framePayload[serialNumber.Length] = bank; // bank pamięci
            framePayload[serialNumber.Length + 1] = (byte)(cell & 0xFF); // nr komórki w banku
            framePayload[serialNumber.Length + 2] = (byte)((cell >> 8) & 0xFF);

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, 0x52, framePayload);
            return SendLoRaP2P(request.Packet);
        }

        internal LoRaAnswerContainer GetTemporaryMemoryMeasurments(string transmitter, ushort address)
        {
            // Same layout as GetFastLogMemoryMeasurements, a serial followed by a 16-bit address
            // low byte first. It is sent under a different frame type and without the extra
            // argument.
            var framePayload = new byte[6];
            var serialNumber = IRM1Converter.SerialNumberFromStringToFramePayload(transmitter).ToArray();

            Array.Copy(serialNumber, framePayload, serialNumber.Length);
            
            // adres w pamięci tymczasowej
            framePayload[serialNumber.Length] = (byte)(address & 0xFF);
            framePayload[serialNumber.Length+1] = (byte)((address>>8) & 0xFF);

            var request = new CommunicationFrameContainer(Enums.RequestResponseType.Request, 0x54, framePayload);
            return SendLoRaP2P(request.Packet);
        }
    }
}
