/*
 * Reads every smart battery register over the serial link, one request and reply per register, and
 * decodes each reply into a display string. Each string is paired with a label carrying the
 * register's address, name and unit. SmbusSmartBattery supplies the register address used in each
 * request and the label. The first reply whose leading status byte is non-zero discards everything
 * collected so far and returns a single error entry. The class also swaps in the EVSE100
 * inter-frame delay and read timeout for the inherited defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Telbetor.Devices.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.ChargerUsbBoard
{
    public class EVSE100ChargerUsbBoardSerialPortCommunication<TFrameBuilder> : MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
    {
        public override List<ServiceCountersContainer> GetParametersFromSMBUS_SmartBatttery()
        {
            var result = new List<ServiceCountersContainer>();

            var smbusSmartBattery = new SmbusSmartBattery();
            // Enum.GetValues returns the members sorted by underlying value, so registers are
            // queried in that order rather than the order they are registered in
            // SmbusSmartBattery.
            foreach (SmartBatteryRegisters i in Enum.GetValues(typeof(SmartBatteryRegisters)))
            {
                // The request carries the register's SMBus address. The reply is then read from
                // GetReceivedFrame, so the reader below always sees the frame from this request.
                this.CommunicateWithCrcConfirmation(FrameBuilder.CreateFetchingParametersFromSmartBattery(smbusSmartBattery.GetParameterSmbusAddress(i)), ReadTotalTimeoutConstant,1);
                var fromBinaryStreamToSingle = new BinaryStructDataReader(new MemoryStream(GetReceivedFrame));

                // The first reply byte is a status byte. Only zero means the register data follows
                // it.
                var error = fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToLong(TypeCode.Byte);

                if (error == 0x00)
                {
                    string frameData;

                    switch (i)
                    {

                        case SmartBatteryRegisters.Control:
                                // Flag registers are shown as hex followed by the names of every
                                // set flag, via ControlStatusStringDecoder.
                                frameData = SmbusSmartBattery.ControlStatusStringDecoder<SmartBatteryFlagsCntl>(fromBinaryStreamToSingle.ReadUInt16());
                            break;
                        case SmartBatteryRegisters.Flags:
                                frameData = SmbusSmartBattery.ControlStatusStringDecoder<SmartBatteryFlagsFlags>(fromBinaryStreamToSingle.ReadUInt16());
                            break;
                        case SmartBatteryRegisters.FlagsB:
                            frameData = SmbusSmartBattery.ControlStatusStringDecoder<SmartBatteryFlagsFlagsB>(fromBinaryStreamToSingle.ReadUInt16());
                            break;

                        case SmartBatteryRegisters.AverageTimeToEmpty:
                        case SmartBatteryRegisters.AverageTimeToFull:
                        case SmartBatteryRegisters.PassedCharge:
                        case SmartBatteryRegisters.DoD0Time:
                        case SmartBatteryRegisters.AvailableEnergy:
                        case SmartBatteryRegisters.AveragePower:
                        case SmartBatteryRegisters.SerialNumber:
                        case SmartBatteryRegisters.InternalTemperature:
                        case SmartBatteryRegisters.CycleCount:
                        case SmartBatteryRegisters.StateOfHealth:
                            // These registers are shown as the raw 16-bit number, with no scaling.
                            frameData = fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToString(TypeCode.UInt16);
                            break;
                        case SmartBatteryRegisters.StateOfCharge:
                            // State of charge is read as a single byte, not the two bytes used for
                            // most registers.
                            frameData = fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToString(TypeCode.Byte);
                            break;
                        case SmartBatteryRegisters.AverageCurrent:
                        case SmartBatteryRegisters.Current:
                            // SIGNED DATA
                            frameData = (fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToSingle(TypeCode.Int16) / 1000).ToString("F2");
                            break;
                        case SmartBatteryRegisters.Temperature:
                            // Removes the 2731 offset and divides by ten, taking a reading in
                            // tenths of a kelvin to degrees Celsius; e.g. a raw 2981 gives 25.0.
                            frameData = ((fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToSingle(TypeCode.UInt16) - 2731) / 10).ToString("F1");
                            break;
                        case SmartBatteryRegisters.RemainingCapacity:
                        case SmartBatteryRegisters.FullChargeCapacity:
                        case SmartBatteryRegisters.DesignCapacity:
                            // The float cast keeps the fraction in the division; e.g. a raw 2600
                            // gives "2.60".
                            frameData = ((float)(fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16)) / 1000).ToString("F2");
                            break;
                        case SmartBatteryRegisters.Voltage:
                        case SmartBatteryRegisters.ChargeVoltage:
                        case SmartBatteryRegisters.ChargeCurrent:
                            // Same scaling by 1000 as the capacities, but read through the Single
                            // reader.
                            frameData = (fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToSingle(TypeCode.UInt16) / 1000).ToString("F2");
                            break;
                        case SmartBatteryRegisters.VoltageUbat:
                            // A four-byte Single that is already in final units, so it is only
                            // formatted.
                            frameData = fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToSingle(TypeCode.Single).ToString("F2");
                            break;
                        case SmartBatteryRegisters.TemperatureExternalNtc:
                            frameData = fromBinaryStreamToSingle.ReadVariableFromBinaryStreamToSingle(TypeCode.Single).ToString("F1");
                            break;
                        default:
                            // A register with no case here throws, which aborts the whole read
                            // instead of skipping that register.
                            throw new ArgumentException(
                                "case: " + i.ToString() + " not handled");
                    }

                    result.Add(new ServiceCountersContainer(smbusSmartBattery.GetParameterAddressNameAndUnitString(i), frameData));
                }
                else
                {
                    // Clearing first ensures the caller sees only the error entry, never a partial
                    // list.
                    result.Clear();
                    result.Add(new ServiceCountersContainer("SMBUS read error", "Battery not connected or communication error"));
                    return result;
                }
            }

            return result;
        }

        protected override int DelayMsBeforeSerialPortWrite
        {
            // The delay inserted before each serial write.
            get { return EVSE100CommunicationTimeouts.EVSE100CUInterFrameSeparation; }
        }

        /// <summary>
        /// Bounds how long each register reply is awaited.
        /// </summary>
        protected override uint ReadTotalTimeoutConstant => EVSE100CommunicationTimeouts.EVSE100CUICommunicationTimeout;
    }
}
