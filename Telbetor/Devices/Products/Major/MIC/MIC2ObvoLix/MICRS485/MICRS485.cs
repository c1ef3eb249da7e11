/*
 * Modbus-connected product that implements the same IMIC2Measure interface as the EEPROM family,
 * but through registers. Each reading is one float register read, and each setting is one register
 * write through Realizer, its MICRS485SerialController. It does not implement IMIC2, so it has no
 * gate, DAC or memory methods. Uncertainty uses the MIC2ObvoLix rules.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;
using Telbetor.Devices.Products.Communication.ModBUS.Families.MICRS485;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;
using Telbetor.Devices.Products.Major.MIC.MICRS485;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.MICRS485
{
    [ComponentDataStoragePlace("MICRS485")]
    public class MICRS485 : Product<MICRS485SerialController>, IUncertaintyOfMeasurement, IMIC2Measure
    {
        /// <summary>
        /// Same id as MIC2ObvoLix, so this id alone does not distinguish the two.
        /// </summary>
        public override int DeviceSystemId => 39;

        public override string Name => Resources.MICRS485;

        public float ReadCapacity()
        {
            return Realizer.ReadRegisterFloat(MICRSRegisters.ReadingCapacity);
        }

        public float ReadCurrent()
        {
            return Realizer.ReadRegisterFloat(MICRSRegisters.ReadingCurrent);
        }

        public float ReadResistance()
        {
            return Realizer.ReadRegisterFloat(MICRSRegisters.ReadingResistance);
        }

        public float ReadVoltage()
        {
            return Realizer.ReadRegisterFloat(MICRSRegisters.ReadingVoltage);
        }

        /// <summary>
        /// Writes param to InOutSetting, then reads two registers starting there and returns
        /// element 1 of the result. The returned value is not necessarily param itself.
        /// </summary>
        public byte ReadWriteIO(byte param)
        {
            Realizer.WriteRegister(MICRSRegisters.InOutSetting, param);
            return Realizer.ReadRegisters(MICRSRegisters.InOutSetting, 2)[1];
        }

        public void SetAutoRangeType(AutoRangeType autoRangeType)
        {
            // The enum's numeric value is written as the register value, so AutoRangeType
            // numbering must match the device's register codes.
            Realizer.WriteRegister(MICRSRegisters.WorkingParameterAutoRange, (ushort)autoRangeType);
        }

        public void SetCapacityMode(bool onOff)
        {
            // true is written as 1 and false as 0.
            Realizer.WriteRegister(MICRSRegisters.WorkingParameterCapacityMeasure, (ushort)(onOff ? 1 : 0));
        }

        public void SetMeasureType(MeasureType measureType)
        {
            // As with auto range, the MeasureType number is what the device receives.
            Realizer.WriteRegister(MICRSRegisters.WorkingParameterMeasureFunction, (ushort)measureType);
        }

        public void StartMeasure(MeasureMode measureMode)
        {
            Realizer.WriteRegister(MICRSRegisters.StartStopMeasure, (ushort)measureMode);
        }

        public void StopMeasure()
        {
            // Writes the constant 3 to the same register StartMeasure writes the mode into, so a
            // MeasureMode whose value is 3 would have the same effect.
            Realizer.WriteRegister(MICRSRegisters.StartStopMeasure, 3);
        }

        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
        {
            // Shares the uncertainty rules with MIC2ObvoLix.
            return UncertaintyOfMeasurement.UncertaintyMIC2ObvoLix(measurmentValue, measurementFunction);
        }
    }
}
