/*
 * Builds the fixed-length order frames for MRU-20 measuring functions. Each frame starts with a
 * function-code byte, carries one or two parameter bytes and ends with two zero bytes. It is then
 * passed to StandardCrcHelper.AppendCrc and returned. Every call creates a new array, so callers
 * can keep or change the result without affecting other frames.
 */
using System;
using Telbetor.Devices.Eeprom;
using Telbetor.Security;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public class MRU20FrameBuilder : EepromDeviceFrameBuilder
    {
        /// <summary>
        /// Order codes of the MRU-20 measuring functions (the pre-voltage order is the one the
        /// MZC-305 sends too).
        /// </summary>
        private enum FunctionCode : byte
        {
            PreVoltageMeasure = 0x75,
            SetMux = 0x76,
            MeasureIntegrator = 0x77,
            SetGenerator = 0x78,
            SetRelays = 0x79,
        }

        internal Byte[] CreatePreVoltageMeasure(Byte MeasureChannel)
        {
            // The frame is 0x75, channel, 0, 0, four bytes in all.
            Byte[] Payload = new Byte[]{
                (Byte)FunctionCode.PreVoltageMeasure, MeasureChannel,
                (Byte)0x00, (Byte)0x00
            };
            // AppendCrc gets this fixed-length array and its result is not kept, so anything it
            // adds must be written into the two trailing bytes.
            StandardCrcHelper.AppendCrc(Payload);

            return Payload;
        }
        internal Byte[] CreatSetMux(Byte MainMux, Byte InputChannelMux)
        {
            Byte[] Payload = new Byte[]{
                (Byte)FunctionCode.SetMux, MainMux, InputChannelMux,
                (Byte)0x00, (Byte)0x00
            };
            StandardCrcHelper.AppendCrc(Payload);

            return Payload;
        }

        internal Byte[] CreatMeasureIntegrator(Byte Time, Byte Frequency)
        {
            // Frequency comes before Time on the wire, the reverse of the parameter order.
            // MRU20SerialController passes CoefficientB as Frequency and CoefficientA as Time.
            Byte[] Payload = new Byte[]{
                (Byte)FunctionCode.MeasureIntegrator, Frequency, Time,
                (Byte)0x00, (Byte)0x00
            };
            StandardCrcHelper.AppendCrc(Payload);

            return Payload;
        }

        internal Byte[] CreatSetGeneartor(Byte Generator)
        {
            Byte[] Payload = new Byte[]{
                (Byte)FunctionCode.SetGenerator, Generator,
                (Byte)0x00, (Byte)0x00
            };
            StandardCrcHelper.AppendCrc(Payload);

            return Payload;
        }

        internal Byte[] CreatSetRelays(Byte Relay)
        {
            // A zero byte sits between the code and the relay value, so this frame is five bytes
            // like the mux and integrator frames, while the pre-voltage and generator frames are
            // four.
            Byte[] Payload = new Byte[]{
                (Byte)FunctionCode.SetRelays, (Byte)0x00, Relay,
                (Byte)0x00, (Byte)0x00
            };
            StandardCrcHelper.AppendCrc(Payload);

            return Payload;
        }
    }
}
