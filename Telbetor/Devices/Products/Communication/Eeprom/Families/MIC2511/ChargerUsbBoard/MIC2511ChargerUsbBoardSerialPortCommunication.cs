/*
 * Reads service and diagnostic data from a charger USB board over a serial link, and sends it a
 * few trigger and power-line commands. Each public method follows the same order: it builds a
 * request with FrameBuilder, sends it through CommunicateWithCrcConfirmation with an expected
 * reply length, and then reads the reply from GetReceivedFrame. Smart-battery data is fetched one
 * register per exchange, and each value is turned into a display string. Charge-controller data
 * comes back as one block of 16-bit words that are parsed in a fixed order. Both paths return
 * lists of ServiceCountersContainer name/value pairs.
 */
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard
{
    /// <summary>
    /// Generic over the frame builder, which must derive from MIC2511ChargerUsbBoardFrameBuilder
    /// and have a parameterless constructor. Every exchange here goes through the inherited
    /// FrameBuilder and the received-frame buffer, so the buffer holds only the most recent reply.
    /// Read it before starting the next exchange.
    /// </summary>
    public class MIC2511ChargerUsbBoardSerialPortCommunication<TFrameBuilder>
        : ElvaLixSerialPortCommunication<TFrameBuilder> where TFrameBuilder : MIC2511ChargerUsbBoardFrameBuilder, new()
    {
        //liczba rejestrów pobranych z ładowarki
        private const ushort ChargeControllerRegistersToFetch = 23;

        /// <summary>
        /// Timeout for ordinary exchanges, passed explicitly by most methods below.
        /// </summary>
        protected override uint ReadTotalTimeoutConstant => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardCommunicationTimeout;

        /// <summary>
        /// Separate, board-specific timeout used by the base class for upgrade reads.
        /// </summary>
        protected override uint UpgradeReadTotalTimeout => MIC2511CommunicationTimeouts.MIC2511ChargerUsbBoardUpgradeTimeout;

        /// <summary>
        /// Dispatch point for the debug service. A type of data with no case here gets an empty
        /// list rather than an exception, so callers must treat an empty list as "nothing to show".
        /// </summary>
        public List<ServiceCountersContainer> DebugServiceGetData(DebugServiceTypeOfData typeOfData)
        {
            // Each branch runs a full set of serial exchanges and returns a new list built for
            // this call.
            switch (typeOfData)
            {
                case DebugServiceTypeOfData.DataTypeChargeController:
                    return GetParametersFromChargeController();
                case DebugServiceTypeOfData.DataTypeSmartBattery:
                    return GetParametersFromSMBUS_SmartBatttery();
                default:
                    return new List<ServiceCountersContainer>();
            }

        }

        /// <summary>
        /// Fetches every register listed in SmartBatteryRegisters, one exchange each, in the order
        /// Enum.GetValues returns them (ascending underlying value). Any register whose reply
        /// status is not zero discards everything read so far and returns a single error entry
        /// instead.
        /// </summary>
        public virtual List<ServiceCountersContainer> GetParametersFromSMBUS_SmartBatttery()
        {
            var dataList = new List<ServiceCountersContainer>();
            // Supplies the SMBus address, field length and display name for each register.
            var smartBattery = new SmbusSmartBattery();
            foreach (SmartBatteryRegisters smartBatteryRegister in Enum.GetValues(typeof(SmartBatteryRegisters)))
            {
                // Sends one fetch request for this register's SMBus address, using the normal
                // timeout and 1 as the last argument.
                CommunicateWithCrcConfirmation(FrameBuilder.CreateFetchingParametersFromSmartBattery(smartBattery.GetParameterSmbusAddress(smartBatteryRegister)), ReadTotalTimeoutConstant, 1);
                // A fresh reader over the reply for each register, so reads start at the first
                // byte of that reply.
                BinaryStructDataReader binaryStructDataReader = new BinaryStructDataReader(new MemoryStream(GetReceivedFrame));
                // The first byte of the reply is a status byte, and zero means the read succeeded.
                // The value that follows is read only after this byte has been consumed.
                if (binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.Byte) == 0)
                {
                    string valueStr;
                    switch (smartBatteryRegister)
                    {
                        case SmartBatteryRegisters.BatteryStatus:
                            // Status and mode words are decoded into text by static helpers on
                            // SmbusSmartBattery.
                            valueStr = SmbusSmartBattery.BatteryStatusStringDecoder((ushort)binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16));
                            break;
                        case SmartBatteryRegisters.BatteryMode:
                            valueStr = SmbusSmartBattery.BatteryModeStringDecoder((ushort)binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16));
                            break;
                        case SmartBatteryRegisters.VoltageUbat:
                            // Read as a Single and shown with two decimals.
                            valueStr = binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.Single).ToString("F2");//Voltage From Terminals
                            break;
                        case SmartBatteryRegisters.TemperatureExternalNtc:
                            // Read as a Single and shown with one decimal.
                            valueStr = binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.Single).ToString("F1");//Temperature From  Terminals
                            break;
                        case SmartBatteryRegisters.Voltage:
                        case SmartBatteryRegisters.ChargingCurrent:
                        case SmartBatteryRegisters.ChargingVoltage:
                        case SmartBatteryRegisters.CellVoltage1:
                        case SmartBatteryRegisters.CellVoltage2:
                        case SmartBatteryRegisters.CellVoltage3:
                        case SmartBatteryRegisters.CellVoltage4:
                            // Unsigned 16-bit raw value divided by 1000. For example, a raw 12600
                            // becomes "12.60".
                            valueStr = (binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.UInt16) / 1000f).ToString("F2");
                            break;
                        case SmartBatteryRegisters.DesignVoltage:
                            // Same scaling as the voltages above but with one decimal. For
                            // example, a raw 14400 becomes "14.4".
                            valueStr = (binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.UInt16) / 1000f).ToString("F1"); //Design Voltage info
                            break;
                        case SmartBatteryRegisters.AverageCurrent: //Charge current
                            // Read as a signed 16-bit value, so a negative current keeps its sign.
                            // For example, a raw -1500 becomes "-1.50".
                            valueStr = (binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.Int16) / 1000f).ToString("F2");
                            break;
                        case SmartBatteryRegisters.Current://Battery current
                            // Signed like AverageCurrent but with three decimals. For example, a
                            // raw -1500 becomes "-1.500".
                            valueStr = (binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.Int16) / 1000f).ToString("F3");
                            break;
                        case SmartBatteryRegisters.Temperature://Temperature From SBS Battery 
                            // 2731 is subtracted and the result divided by 10. For example, a raw
                            // 2981 gives (2981 - 2731) / 10 = "25.0".
                            valueStr = ((binaryStructDataReader.ReadVariableFromBinaryStreamToSingle(TypeCode.UInt16) - 2731f) / 10f).ToString("F1");
                            break;
                        case SmartBatteryRegisters.ManufactureDate:
                            {
                                // The word is split into bit fields: bits 9-15 hold a year offset
                                // added to 1980, bits 5-8 hold the month and bits 0-4 hold the
                                // day. The year therefore ranges from 1980 to 2107.
                                ushort valueUshort = (ushort)binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16);
                                var year = ((valueUshort >> 9) & 0x7F) + 1980;
                                var month = (valueUshort >> 5) & 0x0F;
                                var day = valueUshort & 0x1F;
                                // A month or day of 0, or a month above 12, would make the DateTime
                                // constructor throw, so such a date is shown as not valid.
                                if (month < 1 || month > 12 || day < 1 || day > DateTime.DaysInMonth(year, month))
                                {
                                    // For example, a raw 0x0000 gives month 0 and day 0 and lands
                                    // here. A month field of 13 to 15 also lands here, because the
                                    // 4-bit mask allows those values. Day numbers past the end of
                                    // the month land here too.
                                    valueStr = "parameter is not valid";
                                }
                                else
                                {
                                    // Reached only after the range check, so this constructor call
                                    // cannot throw.
                                    DateTime date = new DateTime(year, month, day);
                                    valueStr = date.ToString("yyyy-MM-dd");
                                }
                            }
                            break;
                        case SmartBatteryRegisters.ManufacturerName:
                        case SmartBatteryRegisters.DeviceName:
                        case SmartBatteryRegisters.DeviceChemistry:
                        case SmartBatteryRegisters.ManufacturerData:
                        case SmartBatteryRegisters.Authenticate:
                            // Text registers are read with the fixed field length that
                            // SmbusSmartBattery gives for each register.
                            valueStr = binaryStructDataReader.ReadVariableFromBinaryStreamToString(TypeCode.String, (ushort)smartBattery.GetParameterSmbusFieldLength(smartBatteryRegister));
                            break;
                        case SmartBatteryRegisters.MaxError: // %
                        case SmartBatteryRegisters.RelativeStateOfCharge: // %
                        case SmartBatteryRegisters.AbsoluteStateOfCharge: // %
                            // Single-byte percentage values are shown as their plain decimal
                            // number.
                            valueStr = binaryStructDataReader.ReadVariableFromBinaryStreamToString(TypeCode.Byte);
                            break;
                        case SmartBatteryRegisters.RemainingCapacityAlarm:
                        case SmartBatteryRegisters.AtRate: // mAh
                        case SmartBatteryRegisters.RemainingCapacity: // mAh
                        case SmartBatteryRegisters.FullChargeCapacity:
                        case SmartBatteryRegisters.DesignCapacity:
                            // Raw 16-bit value divided by 1000 with two decimals. For example, a
                            // raw 2500 becomes "2.50".
                            valueStr = (binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16) / 1000f).ToString("F2");
                            break;
                        case SmartBatteryRegisters.RemainingTimeAlarm: // min
                        case SmartBatteryRegisters.AtRateTimeToFull: // min
                        case SmartBatteryRegisters.AtRateTimeToEmpty: // min
                        case SmartBatteryRegisters.RunTimeToEmpty: // min
                        case SmartBatteryRegisters.AverageTimeToEmpty: // min
                        case SmartBatteryRegisters.AverageTimeToFull: //min
                            {
                                // All six time registers hold a count of minutes in an unsigned
                                // 16-bit word.
                                long valueIntAverageTimeToFull = binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16);
                                // The value 0xFFFF is treated as "no estimate" rather than as a
                                // real duration.
                                if (valueIntAverageTimeToFull != 0xFFFF)
                                {
                                    // Minutes are converted to seconds, then formatted as days,
                                    // hours and minutes. For example, 90 minutes becomes "0d 01h
                                    // 30m", and the 0xFFFE maximum of 65534 minutes becomes "45d
                                    // 12h 14m".
                                    valueStr = TimeSpan.FromSeconds(valueIntAverageTimeToFull * 60L).ToString(@"d\d\ hh\h\ mm\m");
                                }
                                else
                                {
                                    valueStr = "parameter is not valid";
                                }
                                break;
                            }
                        case SmartBatteryRegisters.AtRateOK:
                        case SmartBatteryRegisters.CycleCount:
                            // Plain unsigned decimal, with no scaling.
                            valueStr = binaryStructDataReader.ReadVariableFromBinaryStreamToString(TypeCode.UInt16);
                            break;
                        case SmartBatteryRegisters.ManufacturerAccess:
                        case SmartBatteryRegisters.SpecificationInfo:
                        case SmartBatteryRegisters.SerialNumber:
                            // Shown as four upper-case hex digits. For example, 255 becomes
                            // "0x00FF".
                            valueStr = "0x" + binaryStructDataReader.ReadVariableFromBinaryStreamToLong(TypeCode.UInt16).ToString("X4");
                            break;
                        default:
                            // Reached when SmartBatteryRegisters gains a member with no case
                            // above. The exception then escapes the whole method and no list is
                            // returned, so every new enum member needs its own case.
                            throw new ArgumentException("case: " + smartBatteryRegister + " not handled");
                    }
                    // Only successfully read registers are added, each labelled with the
                    // name-and-unit string from SmbusSmartBattery.
                    dataList.Add(new ServiceCountersContainer(smartBattery.GetParameterAddressNameAndUnitString(smartBatteryRegister), valueStr));
                }
                else
                {
                    // Values already collected for earlier registers are dropped, so the caller
                    // sees either the full set or only the error entry.
                    dataList.Clear();
                    dataList.Add(new ServiceCountersContainer("SMBUS read error", "Battery not connected or communication error"));
                    // Leaves the foreach, so no further registers are requested after the first
                    // failure.
                    break;
                }
            }
            return dataList;
        }

        /// <summary>
        /// Sends the trigger and then checks the reply. The check must follow the exchange because
        /// it works on the reply just received.
        /// </summary>
        public void AutoisoRemoteTrigger()
        {
            // Expects a short reply of FrameSimpleReceiveLength bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateAutoisoRemoteTrigger(), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        /// <summary>
        /// Same send-then-confirm order as AutoisoRemoteTrigger, with a different request frame.
        /// </summary>
        public void CuBoardRemoteTrigger()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateCuBoardRemoteTrigger(), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
            CheckConfirmation();
        }

        /// <summary>
        /// Returns the firmware version text taken from the reply.
        /// </summary>
        public string AutoisoGetFirmwareVersion()
        {
            // Uses the overload without an explicit timeout and expects up to
            // ObtaintDeviceNameReceiveLength bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateAutoisoGetFirmwareVersion(), ObtaintDeviceNameReceiveLength);
            // The text starts at ObtaintDeviceNameIndexOfByteStart, and its length is the byte
            // count actually read minus the frame's extra bytes, so a shorter reply gives a
            // shorter string. Encoding.ASCII turns any byte above 0x7F into '?'.
            return Encoding.ASCII.GetString(GetReceivedFrame, ObtaintDeviceNameIndexOfByteStart, SerialPort.BytesRead - FrameReceiveAdditionalsBytes);
        }

        /// <summary>
        /// The caller's status byte is placed in the request by the frame builder, then the reply
        /// is checked with CheckConfirmation.
        /// </summary>
        public void AccPwrLineControl(byte bLinesStatus)
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateAccPwrLineControl(bLinesStatus), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
            CheckConfirmation();
        }
        /// <summary>
        /// Queries the power-line state and returns the first byte of the reply as the status.
        /// Unlike AccPwrLineControl, it does not call CheckConfirmation.
        /// </summary>
        public byte GetAccPwrLineStatus()
        {
            CommunicateWithCrcConfirmation(FrameBuilder.CreateAccPwrLinesStatus(), ReadTotalTimeoutConstant, FrameSimpleReceiveLength);
            var memoryStream = new MemoryStream(GetReceivedFrame);
            BinaryReader reader = new BinaryReader(memoryStream);
            return reader.ReadByte();
        }

        //[section - MIC2511 CHARGE CONTROLLER service parameters]
        public List<ServiceCountersContainer> GetParametersFromChargeController()
        {
            // One container per parsed register is added at the end, in the same order the
            // registers are parsed.
            var dataList = new List<ServiceCountersContainer>();
            var parameterList = new List<HardwareRegisterParser>();
            // Requests ChargeControllerRegistersToFetch (23) registers, so the expected reply
            // length is 23 * 2 = 46 bytes.
            CommunicateWithCrcConfirmation(FrameBuilder.CreateFetchingParametersFromChargeController(), ReadTotalTimeoutConstant, ChargeControllerRegistersToFrameLen(ChargeControllerRegistersToFetch));
            // BinaryReader reads each UInt16 little-endian, so the first byte of each pair is the
            // low byte. Each ReadUInt16 below moves the position on by two bytes.
            BinaryReader reader = new BinaryReader(new MemoryStream(GetReceivedFrame));

            // The Parse calls must stay in exactly the order the words arrive: there are 23 of
            // them, matching the 23 requested registers. Adding, removing or reordering one shifts
            // every later register, and the fetch count must change to match. Within a call, the
            // name, mask, scale, second float and unit lists hold one entry per field in the same
            // order. Here there are 14 single-bit or multi-bit flags, such as mask 0x6000, which
            // is a two-bit field.
            parameterList.Add(new HardwareRegisterParser().Parse("Charge Option 0", "01/00h", reader.ReadUInt16(), new List<string> { "EN_LWPWR", "WDTMR_ADJ", "IDPM_AUTO_DISABLE", "OTG_ON_CHRGOK",
                "EN_OOA", "PWM_FREQ", "PTM_LL_EFF", "SYS_SHORT_DISABLE", "EN_LEARN", "IADPT_GAIN", "IBAT_GAIN",
                "EN_LDO", "EN_IDPM", "CHRG_INHIBIT"}, new List<ushort> { 0x8000, 0x6000, 0x1000, 0x0800, 0x0400, 0x0200, 0x0100, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001}, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, }, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, }, new List<string> { string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // A single field with mask 0x1FC0 (bits 6 to 12), scale 0.064 and unit ampere.
            parameterList.Add(new HardwareRegisterParser().Parse("Charge Current", "03/02h", reader.ReadUInt16(), new List<string> { "CHARGE_CURRENT" },
                new List<ushort> { 0x1FC0 }, new List<float> { 0.064f }, new List<float> { float.NaN }, new List<string> { Units.Ampere }));

            // A single field with mask 0x7FF8 (bits 3 to 14) and scale 0.008.
            parameterList.Add(new HardwareRegisterParser().Parse("Max Charge Voltage", "05/04h", reader.ReadUInt16(), new List<string> { "MAX_CHARGE_VOLTAGE" },
                new List<ushort> { 0x7FF8 }, new List<float> { 0.008f }, new List<float> { float.NaN }, new List<string> { Units.Volt }));

            // A single field with mask 0x3FFC (bits 2 to 13) and scale 0.05.
            parameterList.Add(new HardwareRegisterParser().Parse("OTG Voltage", "07/06h", reader.ReadUInt16(), new List<string> { "OTG_VOLTAGE" },
                new List<ushort> { 0x3FFC }, new List<float> { 0.05f }, new List<float> { float.NaN }, new List<string> { Units.Volt }));

            // Mask 0x7F00 selects bits 8 to 14 of the word.
            parameterList.Add(new HardwareRegisterParser().Parse("OTG Current", "09/08h", reader.ReadUInt16(), new List<string> { "OTG_CURRENT" },
                new List<ushort> { 0x7F00 }, new List<float> { 0.05f }, new List<float> { float.NaN }, new List<string> { Units.Ampere }));

            // Mask 0x3FC0 selects bits 6 to 13 of the word.
            parameterList.Add(new HardwareRegisterParser().Parse("Input Voltage", "0B/0Ah", reader.ReadUInt16(), new List<string> { "INPUT_VOLTAGE" },
                new List<ushort> { 0x3FC0 }, new List<float> { 0.064f }, new List<float> { float.NaN }, new List<string> { Units.Volt }));

            // Mask 0x3F00 selects bits 8 to 13 of the word, with scale 0.256.
            parameterList.Add(new HardwareRegisterParser().Parse("Min. System Voltage", "0D/0Ch", reader.ReadUInt16(), new List<string> { "MIN_SYSTEM_VOLTAGE" },
                new List<ushort> { 0x3F00 }, new List<float> { 0.256f }, new List<float> { float.NaN }, new List<string> { Units.Volt }));

            // Same mask and scale as OTG Current, applied to the next word in the reply.
            parameterList.Add(new HardwareRegisterParser().Parse("I IN HOST", "0F/0Eh", reader.ReadUInt16(), new List<string> { "INPUT_CURRENT_SET" },
                new List<ushort> { 0x7F00 }, new List<float> { 0.05f }, new List<float> { float.NaN }, new List<string> { Units.Ampere }));

            // Sixteen one-bit flags, one per bit from 0x8000 down to 0x0001, so every bit of the
            // word is named.
            parameterList.Add(new HardwareRegisterParser().Parse("Charger Status", "21/20h", reader.ReadUInt16(), new List<string> { "AC_STAT",
                "ICO_DONE", "IN_VAP", "IN_VINDPM", "IN_IINDPM", "IN_FCHRG", "IN_PCHRG", "IN_OTG",
                "Fault_ACOV", "Fault_BATOC", "Fault_ACOC", "SYSOVP_STAT", "Fault_SYS_SHORT", "Fault_latchoff", "Fault_OTG_OVP",
                "Fault_OTG_OCP" }, new List<ushort> { 0x8000, 0x4000, 0x2000, 0x1000, 0x0800, 0x0400, 0x0200, 0x0100, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001 }, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, }, new List<string> { string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty}));

            // Thirteen flags. Bits 0x8000, 0x0400 and 0x0080... are not all named: mask 0x3000 is
            // a two-bit field, and bits 0x8000 and 0x0400 have no name.
            parameterList.Add(new HardwareRegisterParser().Parse("Prochot Status", "23/22h", reader.ReadUInt16(), new List<string> { "EN_PROCHOT_EXIT", "PROCHOT_WIDTH",
                "PROCHOT_CLEAR", "STAT_VAP_FAIL", "STAT_EXIT_VAP", "STAT_VDPM", "STAT_COMP", "STAT_ICRIT", "STAT_INOM",
                "STAT_IDCHG", "STAT_VSYS", "STAT_BAT_RMV", "STAT_ADPT_RMV" }, new List<ushort> { 0x4000, 0x3000, 0x0800, 0x0200, 0x0100, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001}, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // Same field layout as I IN HOST, read from the next word.
            parameterList.Add(new HardwareRegisterParser().Parse("I IN DPM", "25/24h", reader.ReadUInt16(), new List<string> { "INPUT_CURRENT_IN_DPM" },
                new List<ushort> { 0x7F00 }, new List<float> { 0.05f }, new List<float> { float.NaN }, new List<string> { Units.Ampere }));

            // Unlike the others, this call gives a non-NaN second float (3.2) alongside the 0.064
            // scale, for the upper byte only.
            parameterList.Add(new HardwareRegisterParser().Parse("ADC VBUS PSYS", "27/26h", reader.ReadUInt16(), new List<string> { "VBUS" }, new List<ushort> { 0xFF00 }, new List<float> { 0.064f }, new List<float> { 3.2f }, new List<string> { Units.Volt }));

            // Two fields in one word: the upper bits under 0x7F00 with scale 0.064, and the low
            // bits under 0x007F with scale 0.256.
            parameterList.Add(new HardwareRegisterParser().Parse("ADC I BAT", "29/28h", reader.ReadUInt16(), new List<string> { "ICHG", "IDCHG" },
                new List<ushort> { 0x7F00, 0x007F }, new List<float> { 0.064f, 0.256f }, new List<float> { float.NaN, float.NaN }, new List<string> { Units.Ampere, Units.Ampere }));

            // A single field in the upper byte (mask 0xFF00) with scale 0.05.
            parameterList.Add(new HardwareRegisterParser().Parse("ADC I IN CMP IN", "2B/2Ah", reader.ReadUInt16(), new List<string> { "IIN" },
                new List<ushort> { 0xFF00 }, new List<float> { 0.05f }, new List<float> { float.NaN }, new List<string> { Units.Ampere }));

            // Upper byte and lower byte are two separate voltage fields, each with scale 0.064 and
            // second float 2.880.
            parameterList.Add(new HardwareRegisterParser().Parse("ADC VSYS VBAT", "2D/2Ch", reader.ReadUInt16(), new List<string> { "VSYS", "VBAT" },
                new List<ushort> { 0xFF00, 0x00FF }, new List<float> { 0.064f, 0.064f }, new List<float> { 2.880f, 2.880f }, new List<string> { Units.Volt, Units.Volt }));

            // Passes no field lists at all, so only the raw word is given for this register. The
            // word is still read, which keeps later registers aligned.
            parameterList.Add(new HardwareRegisterParser().Parse("Manufacturer ID / Device ID", "2F/2Eh", reader.ReadUInt16(), null, null, null, null, null));

            // Fourteen flags, including the two-bit fields 0x6000 and 0x0030.
            parameterList.Add(new HardwareRegisterParser().Parse("Charge Option 1", "31/30h", reader.ReadUInt16(), new List<string> { "EN_IBAT", "EN_PROCHOT_LPWR", "EN_PSYS",
                "RSNS_RAC", "RSNS_RSR", "PSYS_RATIO", "PTM_PINSEL", "CMP_REF",
                "CMP_POL", "CMP_DEG", "FORCE_LATCHOFF", "EN_PTM", "EN_SHIP_DCHG",
                "AUTO_WAKEUP_EN" }, new List<ushort> { 0x8000, 0x6000, 0x1000, 0x0800, 0x0400, 0x0200, 0x0100, 0x0080, 0x0040, 0x0030, 0x0008, 0x0004, 0x0002, 0x0001, }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // Fourteen fields, including the two-bit fields 0xC000 and 0x0300.
            parameterList.Add(new HardwareRegisterParser().Parse("Charge Option 2", "33/32h", reader.ReadUInt16(), new List<string> { "PKPWR_TOVLD_DEG", "EN_PKPWR_IDPM", "EN_PKPWR_VSYS",
                "PKPWR_OVLD_STAT", "PKPWR_RELAX_STAT", "PKPWR_TMAX", "EN_EXTILIM", "EN_ICHG_IDCHG",
                "Q2_OCP", "ACX_OCP", "EN_ACOC", "ACOC_VTH", "EN_BATOC", "BATOC_VTH", },
                new List<ushort> { 0xC000, 0x2000, 0x1000, 0x0800, 0x0400, 0x0300, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001, },
                new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // Eleven fields. Mask 0x0018 is a two-bit field, and bits 0x0080 and 0x0700 are left
            // unnamed.
            parameterList.Add(new HardwareRegisterParser().Parse("Charge Option 3", "35/34h", reader.ReadUInt16(), new List<string> { "EN_HIZ", "RESET_REG", "RESET_VINDPM",
                "EN_OTG", "EN_ICO_MODE", "EN_CONSVAP", "OTG_VAP_MODE", "IL_AVG", "OTG_RANGE_LOW",
                "BATFETOFF_HIZ", "PSYS_OTG_IDCHG", },
                new List<ushort> { 0x8000, 0x4000, 0x2000, 0x1000, 0x0800, 0x0040, 0x0020, 0x0018, 0x0004, 0x0002, 0x0001, }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // Seven fields of varying width. For example, 0xF800 covers bits 11 to 15 and 0x00F0
            // covers bits 4 to 7.
            parameterList.Add(new HardwareRegisterParser().Parse("Prochot Option 0", "37/36h", reader.ReadUInt16(), new List<string> { "ILIM2_VTH", "ICRIT_DEG",
                "PROCHOT_VDPM_80_90", "VSYS_TH1", "VSYS_TH2", "INOM_DEG", "LOWER_PROCHOT_VDPM", },
                new List<ushort> { 0xF800, 0x0600, 0x0100, 0x00F0, 0x000C, 0x0002, 0x0001  }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty }));

            // Only the first field, the six-bit 0xFC00, carries a scale (0.512) and a unit. All
            // other fields are flags.
            parameterList.Add(new HardwareRegisterParser().Parse("Prochot Option 1", "39/38h", reader.ReadUInt16(), new List<string> { "IDCHG_VTH", "IDCHG_DEG", "PP_VDPM",
                "PROCHOT_PROFILE_IC", "PP_ICRIT", "PP_INOM", "PP_IDCHG", "PP_VSYS", "PP_BATPRES",
                "PP_ACOK", },
                new List<ushort> { 0xFC00, 0x0300, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001,  }, new List<float> { 0.512f, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN}, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { "A", string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // Eleven flags. Bits 8 to 12 are not named.
            parameterList.Add(new HardwareRegisterParser().Parse("ADC Option", "3B/3Ah", reader.ReadUInt16(), new List<string> { "ADC_CONV", "ADC_START", "ADC_FULLSCALE",
                "EN_ADC_CMPIN", "EN_ADC_VBUS", "EN_ADC_PSYS", "EN_ADC_IIN", "EN_ADC_IDCHG", "EN_ADC_ICHG",
                "EN_ADC_VSYS", "EN_ADC_VBAT", },
                new List<ushort> { 0x8000, 0x4000, 0x2000, 0x0080, 0x0040, 0x0020, 0x0010, 0x0008, 0x0004, 0x0002, 0x0001 }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN, float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty }));

            // The last word read, labelled GPIO rather than with a register address, with four
            // flags in its lowest four bits.
            parameterList.Add(new HardwareRegisterParser().Parse("I/O lines status", "GPIO", reader.ReadUInt16(), new List<string> { "BQ_STAT/CHRG_OK", "CHRG_SHUTDOWN",
                "BQ_CELLS", "BQ_NOBAT" },
                new List<ushort> { 0x0008, 0x0004, 0x0002, 0x0001 }, new List<float> { float.NaN, float.NaN, float.NaN, float.NaN }, new List<float> { float.NaN, float.NaN, float.NaN,
                float.NaN }, new List<string> { string.Empty, string.Empty, string.Empty, string.Empty }));

            // Each parser is turned into a display container with ToContainerString, in parse
            // order.
            foreach (var t in parameterList)
            {
                dataList.Add(t.ToContainerString());
            }

            return dataList;
        }

        /// <summary>
        /// Each charge-controller register is two bytes. For example, 23 registers give 46. A count
        /// above 32767 would wrap when cast back to ushort.
        /// </summary>
        private ushort ChargeControllerRegistersToSizeInBytes(ushort usRegs)
        {
            return (ushort)(usRegs * 2);
        }

        /// <summary>
        /// The expected reply length is just the register payload, with no extra header or CRC
        /// bytes added here.
        /// </summary>
        private ushort ChargeControllerRegistersToFrameLen(ushort usRegs)
        {
            return ChargeControllerRegistersToSizeInBytes(usRegs);
        }
    }
}
