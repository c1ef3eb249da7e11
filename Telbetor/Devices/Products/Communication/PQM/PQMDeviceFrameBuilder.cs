/*
 * Builds request frames for a PQM device. Each Create method packs its arguments into a small
 * payload and passes it, with a function id, to CreateFrame. CreateFrame writes a little-endian
 * length word, the id, the generic Modbus function byte, the payload and two zero bytes. It then
 * returns the result of PQMStandardCrcHelper.AppendCrc over those bytes. The methods share no
 * state, so they can be called in any order, and derived builders can override the virtual id
 * bytes and CreateFrame.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Products.Communication.PQM.Enums;
using Telbetor.Devices.Products.Communication.PQM.Modbus;
using System;
using System.IO;

namespace Telbetor.Devices.Products.Communication.PQM
{
    public class PQMDeviceFrameBuilder : DeviceCommunicationFrameBuilder
    {
        /// <summary>
        /// Raw function id used for the close frame in place of a FunctionsEnum value. It is
        /// virtual so a derived builder can send a different id.
        /// </summary>
        protected virtual Byte CloseConnectionByte { get { return 0x0A; } }
        /// <summary>
        /// Channel byte sent by CreateEnterCalibrationFrame, which encodes entering calibration as
        /// selecting this calibration channel.
        /// </summary>
        protected virtual Byte EnterCalibrationByte { get { return 0x00; } }


        internal Byte[] CreateIdentificationFrame()
        {
            return CreateFrame((Byte)FunctionsEnum.Identification, new Byte[0]);
        }

        internal Byte[] CreateEnterPinFrame(Byte[] pinNumber)
        {
            return CreateFrame((Byte)FunctionsEnum.EnterPin, pinNumber);
        }

        internal Byte[] CreateCloseConnectionFrame()
        {
            return CreateFrame(CloseConnectionByte, new Byte[0]);
        }

        internal Byte[] CreateLoadCoefficientsFrame()
        {
            return CreateFrame((Byte)FunctionsEnum.LoadCoefficients, new Byte[0]);
        }

        internal Byte[] CreateWriteCoefficientsFrame(Byte[] coefficients)
        {
            return CreateFrame((Byte)FunctionsEnum.WriteCoefficients, coefficients);
        }

        /// <summary>
        /// Only the first payload byte carries the selected flags, OR-ed together, and the second
        /// byte is always zero. With every flag false, the device still receives two zero bytes.
        /// </summary>
        internal Byte[] CreateReadPhasesFrame(bool phaseL1, bool phaseL2, bool phaseL3, bool phaseNPe, bool aggregate)
        {
            var output = new Byte[2];
            if (aggregate) output[0] |= (byte)PhasesConnectorsEnum.Aggregate;
            if (phaseL1) output[0] |= (byte)PhasesConnectorsEnum.L1;
            if (phaseL2) output[0] |= (byte)PhasesConnectorsEnum.L2;
            if (phaseL3) output[0] |= (byte)PhasesConnectorsEnum.L3;
            if (phaseNPe) output[0] |= (byte)PhasesConnectorsEnum.NPe;
            return CreateFrame((Byte)FunctionsEnum.ReadSinglePhaseParameters, output);
        }

        internal Byte[] CreateReadHarmonicsFrame(ConfigurationFrameRevisionEnum frameRevision,
            HarmonicCountEnum harmonicCount, PhaseConnectorsEnum phase, bool iharmi, bool iharmu,
            bool harmq, bool harmp, bool harmAngUI, bool harmAngI, bool harmAngU, bool harmAmpI,
            bool harmAmpU)
        {
            // Byte 0 is the phase. Byte 1 holds eight selection bits, from harmAmpU at bit 0 up to
            // iharmu at bit 7. Byte 2 bit 0 is iharmi.
            var output = new Byte[3];
            output[0] = (Byte)phase;
            if (harmAmpU) output[1] |= 1;
            if (harmAmpI) output[1] |= 2;
            if (harmAngU) output[1] |= 4;
            if (harmAngI) output[1] |= 8;
            if (harmAngUI) output[1] |= 16;
            if (harmp) output[1] |= 32;
            if (harmq) output[1] |= 64;
            if (iharmu) output[1] |= 128;
            if (iharmi) output[2] |= 1;

            // Revisions 1 and 2 leave the harmonic count out, and the other listed revisions put
            // it in byte 2 from bit 1 upward. Example: count value 2 with iharmi set gives byte 2
            // = 1 | (2 << 1) = 5. Any revision not listed throws ArgumentOutOfRangeException.
            switch (frameRevision)
            {
                case ConfigurationFrameRevisionEnum.Revision1:
                case ConfigurationFrameRevisionEnum.Revision2:
                    break;
                case ConfigurationFrameRevisionEnum.Revision3:
                case ConfigurationFrameRevisionEnum.Revision5:
                case ConfigurationFrameRevisionEnum.Revision6:
                case ConfigurationFrameRevisionEnum.Revision7:
                case ConfigurationFrameRevisionEnum.Revision8:
                case ConfigurationFrameRevisionEnum.Revision9:
                    output[2] |= (byte)((byte)harmonicCount << 1);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return CreateFrame((Byte)FunctionsEnum.ReadHarmonics, output);
        }

        internal Byte[] CreateGetConfigurationPointFrame(Byte pointNumber)
        {
            var output = new Byte[1];
            output[0] = pointNumber;
            return CreateFrame((Byte)FunctionsEnum.ReadConfigurationPoint, output);
        }

        internal Byte[] CreateSetConfigurationPointFrame(Byte[] payLoad)
        {
            return CreateFrame((Byte)FunctionsEnum.SetConfigurationPoint, payLoad);
        }

        internal Byte[] CreateControlRegistrationStateFrame(Byte pointNumber, RegistrationStateEnum state)
        {
            var output = new Byte[2];
            output[0] = pointNumber;
            output[1] = (Byte)state;
            return CreateFrame((Byte)FunctionsEnum.RecordControl, output);
        }

        internal Byte[] CreateSetCalibrationChannelFrame(Byte calibrationChannel)
        {
            var output = new Byte[1];
            output[0] = calibrationChannel;
            return CreateFrame((Byte)FunctionsEnum.SetCalibrationChannel, output);
        }

        internal Byte[] CreateMeasureCalibrationParameterFrame(Byte measureChannel)
        {
            var output = new Byte[1];
            output[0] = measureChannel;
            return CreateFrame((Byte)FunctionsEnum.MeasureCalibrationParameter, output);
        }

        internal Byte[] CreateEnterCalibrationFrame()
        {

            // Reuses the set-calibration-channel frame, so the device sees a SetCalibrationChannel
            // request carrying EnterCalibrationByte.
            return CreateSetCalibrationChannelFrame(EnterCalibrationByte);
        }

        internal Byte[] CreateSoftwareUpdateFromCardFrame()
        {
            return CreateFrame((Byte)FunctionsEnum.ServiceUpdateFirmware, new Byte[0]);
        }

        internal Byte[] CreateCheckVersionWifiFrame()
        {
            return CreateFrame((Byte)FunctionsEnum.ServiceCheckVersionWifi, new Byte[0]);
        }

        internal Byte[] CreateCheckStatus()
        {
            return CreateFrame((Byte)FunctionsEnum.ServiceCheckStatus, new Byte[0]);
        }

        /// <summary>
        /// Packs a 10-byte payload in this order: year low byte, year high byte with its top bit
        /// set, month, day, hour, minute and second. Next comes zone as a little-endian 16-bit
        /// value, then 1 or 0 for daylight saving time.
        /// </summary>
        internal Byte[] CreateSetRtc(bool active, ushort year, byte month, byte day, byte hour, byte minute, byte second, short zone, bool daylightSaveTime)
        {
            var output = new Byte[10];


            if (active)
            {
                output[0] = (Byte)year;
            }

            else
            {
                output[0] = (Byte)(year);
            }

            // Example: year 2024 is 0x07E8, so byte 0 is 0xE8, and byte 1 is 0x87 after OR-ing in
            // 0x8000.
            output[1] = (Byte)((year | 0x8000) >> 8);
            output[2] = month;
            output[3] = day;
            output[4] = hour;
            output[5] = minute;
            output[6] = second;
            // A zone of -60 is 0xFFC4, stored as C4 then FF.
            output[7] = (Byte)zone;
            output[8] = (Byte)(zone >> 8);
            output[9] = (Byte)(daylightSaveTime ? 1 : 0);

            return CreateFrame((Byte)FunctionsEnum.ServiceSetReferenceTime, output);
        }

        internal Byte[] CreateReadAccessories()
        {
            return CreateFrame((Byte)FunctionsEnum.ReadAccessories, new Byte[0]);
        }

        protected virtual Byte[] CreateFrame(Byte id, Byte[] payLoad)
        {
            // The writer and reader share one MemoryStream. The length word counts all 6 + payload
            // bytes written: itself, the id, the function byte, the payload and the two trailing
            // zeros. Example: an empty payload gives 06 00 id function 00 00.
            var modbusFrame = new MemoryStream();
            var br = new BinaryReader(modbusFrame);
            var bw = new BinaryWriter(modbusFrame);

            bw.Write((ushort)(6 + payLoad.Length));
            bw.Write(id);
            bw.Write((byte)ModbusFunctionEnum.Generic);
            bw.Write(payLoad);
            bw.Write((ushort)0);

            // Rewinds so ReadBytes starts at the length word; otherwise the reader sits at the end
            // and returns an empty array.
            modbusFrame.Position = 0;

            return PQMStandardCrcHelper.AppendCrc(br.ReadBytes(6 + payLoad.Length));
        }

    }
}
