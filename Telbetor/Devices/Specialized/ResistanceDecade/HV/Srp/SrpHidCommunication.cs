/*
 * Drives the Srp decade over HID feature reports, using frames from SrpFrameBuilder. Discovery
 * first resets the memory offset and sends an unset command. It then polls report 7 until its
 * first two bytes read zero, decodes serial number, software version and device type, and fixes
 * the resistance limits for that type. Setting a value always unsets first, with fixed pauses
 * around both writes. InitializeDevice checks the device status bytes before sending the prepare
 * frame.
 */
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp.Enums;
using Telbetor.Utilities;
using System;
using System.Globalization;
using System.Threading;

namespace Telbetor.Devices.Specialized.ResistanceDecade.HV.Srp
{
    public class SrpHidCommunication : HidCommunicationWithFrameBuilder<SrpFrameBuilder>
    {
        #region internal fields

        /// <summary>
        /// Lower and upper limits of the discovered device type, in the divided form set by
        /// GetDeviceInformationsReport; both stay zero until a recognised type is discovered.
        /// </summary>
        private uint m_LowestResistance;
        private uint m_HighestResistance;

        #endregion

        #region internal properties

        internal uint LowestResistance
        {
            get { return m_LowestResistance; }
        }

        internal uint HighestResistance
        {
            get { return m_HighestResistance; }
        }

        internal DeviceType DeviceType
        {
            get;
            set;
        }

        #endregion

        #region internal methods

        internal bool UnsetResistance()
        {
            return Hid.WriteFeatureReport(FrameBuilder.CreateUnsetResistanceFrame());
        }

        /// <summary>
        /// Sends unset then set, waiting 400 ms before each write and 300 ms after, so one call
        /// takes at least 1.1 s; if the unset write fails, the set frame is never sent and false is
        /// returned.
        /// </summary>
        internal bool SetResistance(uint resistanceDivided)
        {
            bool retval = false;
            Thread.Sleep(400);
            retval = UnsetResistance();
            if (retval)
            {
                Thread.Sleep(400);
                retval = Hid.WriteFeatureReport(FrameBuilder.CreateSetResistanceFrame(resistanceDivided));
            }
            Thread.Sleep(300);
            return retval;
        }

        internal bool ResetMemoryOffset()
        {
            // The && short-circuits, so the reset-offset frame goes out only after the unset frame
            // was accepted.
            return Hid.WriteFeatureReport(FrameBuilder.CreateUnsetResistanceFrame()) && Hid.WriteFeatureReport(FrameBuilder.CreateResetMemoryOffsetFrame());
        }

        internal DeviceDiscoveryResult GetDeviceInformationsReport()
        {
            DeviceDiscoveryResult deviceDiscoveryResult = new DeviceDiscoveryResult();
            // Starts non-zero so the polling loop runs at least once.
            ushort lsbValue = 1;    // Liczba opuszczanych wiadomości,które nadejdą w trakcie ustawiania rezystancji = 0
            bool error = false;
            int counter = 0;

            // Its result is ignored; discovery continues even if the offset reset fails.
            ResetMemoryOffset();

            if (Hid.WriteFeatureReport(FrameBuilder.CreateUnsetResistanceFrame()))
            {
                /* Oczekuj gdy --ReadBuzyToRead-- n mniejsze od 0, ale nie więcej niż GuardTimeElement, ponieważ konsolka też coś wysyła,że jest rozładowana */
                while (lsbValue != 0 && error == false && counter < 400)
                {
                    // Each successful read of report 7 counts toward the 400-read limit; a failed
                    // read ends the loop with an error.
                    if (Hid.ReadFeatureReport(7))
                    {
                        counter++;
                        // The loop ends cleanly only when this value, built from bytes 0 and 1, is
                        // zero.
                        lsbValue = (ushort)(Hid.InputFeatureReportBufferBytes[1] * 0xFF + Hid.InputFeatureReportBufferBytes[0]);
                    }
                    else
                    {
                        error = true;
                    }
                    // Checked after the read, so even a zero value arriving on the 400th read is
                    // treated as a timeout.
                    if (counter == 400)
                    {
                        error = true;
                    }
                }

                if (!error)
                {
                    byte[] deviceInformations = new byte[4];
                    uint serialData;
                    DeviceType deviceTypeInfo = DeviceType.None;
                    double softwareVersion;

                    // The three 4-byte big-endian fields sit at offsets 8, 12 and 16 of the input
                    // report: serial number, version and device type.
                    Array.Copy(Hid.GetInputFeatureReportBuffer(), 8, deviceInformations, 0, 4);
                    serialData = Conversion.BytesToUInt(deviceInformations, MemoryValueRepresentation.BigEndian);

                    Array.Copy(Hid.GetInputFeatureReportBuffer(), 12, deviceInformations, 0, 4);
                    softwareVersion = Conversion.BytesToUInt(deviceInformations, MemoryValueRepresentation.BigEndian);
                    // The version is stored times 100, so a raw 123 becomes 1.23 and is printed
                    // with invariant culture as "1.23".
                    softwareVersion = softwareVersion / 100;

                    Array.Copy(Hid.GetInputFeatureReportBuffer(), 16, deviceInformations, 0, 4);
                    uint deviceTypeInformation = Conversion.BytesToUInt(deviceInformations, MemoryValueRepresentation.BigEndian);

                    deviceDiscoveryResult.SerialNumber = serialData.ToString(CultureInfo.InvariantCulture);
                    deviceDiscoveryResult.SoftwareVersion = softwareVersion.ToString(CultureInfo.InvariantCulture);

                    deviceTypeInfo = (DeviceType)deviceTypeInformation;
                    // DeviceType is assigned before the switch, so even an unrecognised type is
                    // recorded here, while the limits keep their previous values.
                    DeviceType = deviceTypeInfo;

                    // All limits below are scaled by this divider; the high limits are long
                    // constants, and dividing before the cast keeps them within uint, e.g.
                    // 1500000000000 becomes 150000000 and 50000 becomes 5.
                    const int divider = 10000;

                    switch (deviceTypeInfo)
                    {
                        case DeviceType.Device50K5T:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device50K5T;
                            m_LowestResistance = (uint)(50000 / divider);
                            m_HighestResistance = (uint)(5000000000000 / divider);
                            break;
                        case DeviceType.Device50K1T5:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device50K1T5;
                            m_LowestResistance = (uint)(50000 / divider);
                            m_HighestResistance = (uint)(1500000000000 / divider);
                            break;
                        case DeviceType.Device50K0T5:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device50K0T5;
                            m_LowestResistance = (uint)(50000 / divider);
                            m_HighestResistance = (uint)(500000000000 / divider);
                            break;
                        case DeviceType.Device100K5T:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device100K5T;
                            m_LowestResistance = (uint)(100000 / divider);
                            m_HighestResistance = (uint)(5000000000000 / divider);
                            break;
                        case DeviceType.Device100K1T5:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device100K1T5;
                            m_LowestResistance = (uint)(100000 / divider);
                            m_HighestResistance = (uint)(1500000000000 / divider);
                            break;
                        case DeviceType.Device100K0T5:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device100K0T5;
                            m_LowestResistance = (uint)(100000 / divider);
                            m_HighestResistance = (uint)(500000000000 / divider);
                            break;
                        case DeviceType.Device50K100G0:
                            deviceDiscoveryResult.DeviceName = Resources.C_Device50K100G;
                            m_LowestResistance = (uint)(50000 / divider);
                            m_HighestResistance = (uint)(100000000000 / divider);
                            break;
                        // A type with no name and limits listed here is reported as a failed
                        // discovery, so no empty name or previous limits are used.
                        default:
                            return deviceDiscoveryResult;
                    }
                    // Reached only for a recognised type, so OperationResult is set only when name
                    // and limits have been filled in.
                    deviceDiscoveryResult.OperationResult = true;
                }
            }

            return deviceDiscoveryResult;
        }

        internal bool InitializeDevice()
        {
            // Reads feature report 5 and rejects the device unless byte 0 is 'U', bytes 1 and 2
            // are both 1 and bit 0 of byte 3 is clear; only then is the prepare frame written, and
            // its write result becomes the return value.
            if (Hid.ReadFeatureReport((byte)5) == true)
            {
                if (Hid.InputFeatureReportBufferBytes[0] != 'U')
                {
                    return false;
                }

                if (Hid.InputFeatureReportBufferBytes[1] != 1) // Status
                {
                    return false;
                }

                if (Hid.InputFeatureReportBufferBytes[2] != 1) // Data Type
                {
                    return false;
                }

                if ((Hid.InputFeatureReportBufferBytes[3] & 1) == 1) // Podłączona wtyczka WRD
                {
                    return false;
                }

                return Hid.WriteFeatureReport(FrameBuilder.CreatePrepareDeviceFrame());
            }
            // A failed read of report 5 also yields false without writing anything.
            return false;
        }

        #endregion
    }
}
