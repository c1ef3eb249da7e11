/*
 * Splits a 16-bit device status word into two bytes and exposes bit fields of each byte through
 * typed properties. The high byte holds a new-result flag in bit 7 and a five-bit value in its low
 * bits; the low byte holds two four-bit fields. Pairs of properties read the same bits and only
 * cast them to different enums, so the caller's context decides which reading applies.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815.Enums;
using System;
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT8XX.PAT815
{
    public class StatusResult
    {
        private byte m_Status1Value;
        private byte m_Status2Value;

        public StatusResult(UInt16 statusByte)
        {
            // The high byte becomes status 1 and the low byte status 2: 0x8312 gives 0x83 and
            // 0x12.
            m_Status1Value = (byte)(statusByte >> 8);
            m_Status2Value = (byte)statusByte;
        }

        public bool NewMeasureResult
        {
            get
            {
                // Bit 7 of status 1, so 0x83 gives true.
                return (m_Status1Value & 0x80) > 0;
            }
        }

        public MeasureTypeEnum MeasureType
        {
            get
            {
                // The low five bits of status 1, the same bits MeterMode reads: 0x83 gives 3.
                return (MeasureTypeEnum)(m_Status1Value & 0x1F);
            }
        }

        public MeterModeEnum MeterMode 
        {
            get
            {
                return (MeterModeEnum)(m_Status1Value & 0x1F);
            }
        }

        public Status2MonitoringEnum Status2Monitoring
        {
            get 
            {
                // The low nibble of status 2, the same bits as Status2Functions: 0x12 gives 2.
                return (Status2MonitoringEnum)(m_Status2Value & 0x0F);
            }
        }

        public Status2FunctionEnum Status2Functions
        {
            get
            {
                return (Status2FunctionEnum)(m_Status2Value & 0x0F);
            }
        }

        public CriticalErrorMeasureEnum CriticalError
        {
            get
            {
                // The high nibble of status 2, the same bits as MeasureRcdError: 0x12 gives 1.
                return (CriticalErrorMeasureEnum)(m_Status2Value >> 4);
            }
        }

        public MeasureRcdErrorEnum MeasureRcdError
        {
            get
            {
                return (MeasureRcdErrorEnum)(m_Status2Value >> 4);
            }
        }
    }
}
