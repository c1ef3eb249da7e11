/*
 * Generic base for EEPROM-family products whose controller derives from
 * MIC2ObvoLixPatternSerialController and has a parameterless constructor. Each device operation
 * forwards unchanged to Realizer, the controller instance, so the protocol work and any failures
 * come from there. Entering calibration or user mode sends nothing. Both mode checks succeed
 * whenever device discovery succeeds. Name-based memory access depends on the offset table that
 * the controller constructor fills.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2ObvoLix.MICObvoLix;
using Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix.Enums;

namespace Telbetor.Devices.Products.Major.MIC.MIC2ObvoLix
{
    public abstract class MIC2ObvoLixPattern<TSerialController> : EepromProductPattern<TSerialController, MICObvoLixSerialPortCommunication<MIC2FrameBuilder>, MIC2FrameBuilder>, IMIC2, IMIC2Measure
        where TSerialController : MIC2ObvoLixPatternSerialController, new()
    {
        /// <summary>
        /// Sends nothing to the device, so no mode change happens here.
        /// </summary>
        public override void EnterCalibration()
        {

        }

        public override void EnterUserMode()
        {

        }

        /// <summary>
        /// Returns the OperationResult of a discovery query. This checks that the device answers,
        /// not which mode it is in.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Delegates to the calibration check, so the two checks always agree.
        /// </summary>
        public override bool CheckCheckingMode()
        {
            return CheckCalibrationMode();
        }

        public void SetGate(byte mux1, byte mux2)
        {
            Realizer.SetGate(mux1, mux2);
        }

        public void SetVoltageDac(ushort value)
        {
            Realizer.SetVoltageDac(value);
        }

        public void SetVoltageHv(float voltage)
        {
            Realizer.SetVoltageHv(voltage);
        }

        public float Meas(byte param1, byte param2)
        {
            return Realizer.Meas(param1, param2);
        }

        /// <summary>
        /// The count is passed through untouched, and Realizer decides how it is used.
        /// </summary>
        public float Meas(byte param1, byte param2, int count)
        {
            return Realizer.Meas(param1, param2, count);
        }

        public void UpdateMemory()
        {
            Realizer.UpdateMemory();
        }

        public byte[] ReadMemory()
        {
            return Realizer.ReadMemory();
        }

        /// <summary>
        /// parameterName must be a key registered in DeviceParameterMemoryLocation, such as
        /// SerialNumber or a CoefficientsNames constant. That entry gives the offset that is read.
        /// </summary>
        public float GetFromInternalMemory(string parameterName)
        {
            return Realizer.GetFromInternalMemory(parameterName);
        }

        public void SetIntoInternalMemory(string parameterName, float paramaterValue)
        {
            Realizer.SetIntoInternalMemory(parameterName, paramaterValue);
        }

        /// <summary>
        /// This overload writes one byte at a raw address and skips the name-to-offset table. The
        /// name-based overload takes a float.
        /// </summary>
        public void SetIntoInternalMemory(ushort address, byte value)
        {
            Realizer.SetIntoInternalMemory(address, value);
        }

        public ushort ReadFromAdc(AdcChannels channel)
        {
            return Realizer.ReadFromAdc(channel);
        }

        public double GetSupplyVoltage()
        {
            return Realizer.GetSupplyVoltage();
        }

        public void SetMeasureType(MeasureType measureType)
        {
            Realizer.SetMeasureType(measureType);
        }

        public void StartMeasure(MeasureMode measureMode)
        {
            Realizer.StartMeasure(measureMode);
        }

        public void StopMeasure()
        {
            Realizer.StopMeasure();
        }

        public void SetAutoRangeType(AutoRangeType autoRangeType)
        {
            Realizer.SetAutoRangeType(autoRangeType);
        }

        public float ReadResistance()
        {
            return Realizer.ReadResistance();
        }

        public float ReadVoltage()
        {
            return Realizer.ReadVoltage();
        }

        public float ReadCurrent()
        {
            return Realizer.ReadCurrent();
        }

        public float ReadCapacity()
        {
            return Realizer.ReadCapacity();
        }

        public void SetCapacityMode(bool onOff)
        {
            Realizer.SetCapacityMode(onOff);
        }

        public byte ReadWriteIO(byte param)
        {
            return Realizer.ReadWriteIO(param);
        }
    }
}
