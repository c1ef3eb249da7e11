/*
 * Models an EVSE01 tester that combines EV measurements with the calibrator operations of a UK
 * unit. Calibration-date, version and memory calls, and every IEV measurement, pass straight to
 * the Realizer controller inherited from EepromProductPattern, out parameters included. IUK calls
 * go to RealizerCalibrator instead, a second controller that must be assigned from outside before
 * any of them is used. Mode checks rely on a discovery exchange rather than on a separate mode
 * query.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.EV;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK;
using Telbetor.Devices.Products.Major.EVSE.EVSE01.UK;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV
{
    [ComponentDataStoragePlace("EVSE01")]
    public class EV :
        EepromProductPattern<EVSerialController, EVSerialPortCommunication<EVFrameBuilder>, EVFrameBuilder>,
        IEV, IUK, ISerialNumber
    {
        /// <summary>
        /// Returns the same EDeviceSystemId value as the UK class.
        /// </summary>
        public override int DeviceSystemId
        {
            get
            {
                return (int)EDeviceSystemId.DeviceKuUkEvse;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.EVSE01;
            }
        }

        #region Realizer

        /// <summary>
        /// Second controller, for the calibrator. Nothing here assigns it, so while it is null
        /// every IUK method below throws NullReferenceException.
        /// </summary>
        public UKSerialController RealizerCalibrator { get; set; }

        #endregion

        #region IMeter

        /// <summary>
        /// Entering calibration and entering user mode are both empty and send nothing to the
        /// device.
        /// </summary>
        public override void EnterCalibration()
        {

        }

        public override void EnterUserMode()
        {

        }

        /// <summary>
        /// Returns the OperationResult of a discovery exchange, so a device that answers discovery
        /// is reported as being in calibration mode.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return this.ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <summary>
        /// Checking mode uses the identical discovery check, so both checks return the same result.
        /// </summary>
        public override bool CheckCheckingMode()
        {
            return this.CheckCalibrationMode();
        }

        public void SetCalibrationDate(DateTime calDate)
        {
            Realizer.SetCalibrationDate(calDate);
        }

        public DateTime GetCalibrationDate()
        {
            return Realizer.GetCalibrationDate();
        }

        public void SetSoftwareVersion(ushort number)
        {
            Realizer.SetSoftwareVersion(number);
        }

        public void SetPCBVersion(ushort week, ushort year)
        {
            Realizer.SetPCBVersion(week, year);
        }

        /// <summary>
        /// Passes the realizer's own M_DeviceNameCopy back to it as the argument; ReadMemory below
        /// does the same.
        /// </summary>
        public string GetPCBVersion()
        {
            return Realizer.GetPCBVersion(Realizer.M_DeviceNameCopy);
        }

        public byte[] ReadMemory()
        {
            return Realizer.ReadMemoryPartial(Realizer.M_DeviceNameCopy);
        }

        /// <summary>
        /// The string overloads take a coefficient name with a float value. The address overload
        /// writes one byte at a raw address.
        /// </summary>
        public float GetFromInternalMemory(string parameterName)
        {
            return Realizer.GetFromInternalMemory(parameterName);
        }

        public void SetIntoInternalMemory(string parameterName, float paramaterValue)
        {
            Realizer.SetIntoInternalMemory(parameterName, paramaterValue);
        }

        public void SetIntoInternalMemory(UInt16 address, byte value)
        {
            Realizer.SetIntoInternalMemory(address, value);
        }

        public void SaveMemory()
        {
            Realizer.SaveMemory();
        }

        #endregion

        #region IEV
        /// <summary>
        /// Returns the realizer's PathResistanceResultConverter unchanged.
        /// MeasureAllPathsResistances does the same for every path in one call.
        /// </summary>
        public PathResistanceResultConverter MeasurePathResistance(MeasurePathResistanceEnum relaysPosition)
        {
            return Realizer.MeasurePathResistance(relaysPosition);
        }

        public PathResistanceResultConverter MeasureAllPathsResistances()
        {
            return Realizer.MeasureAllPathsResistances();
        }

        /// <summary>
        /// The realizer fills every out value, and this wrapper adds no checks or conversion.
        /// </summary>
        public void MeasureCPLine(float frequency, float dutyCycle, out float outFrequency, out float outDutyCycle, out float vMax, out float vMin,
            out float vMaxUK, out float vMinUK)
        {
            Realizer.MeasureCPLine(frequency, dutyCycle, out outFrequency, out outDutyCycle, out vMax, out vMin, out vMaxUK, out vMinUK);
        }

        public void MeasurePPLine(out float resistance, out PPswitchPositionEnum switchPosition)
        {
            Realizer.MeasurePPLine(out resistance, out switchPosition);
        }

        public void MeasureEVSECurrentConsumption(MeasureEVSECurrentConsumption relaysPostion, out float current, out RelaysEnum returnedPosition)
        {
            Realizer.MeasureEVSECurrentConsumption(relaysPostion, out current, out returnedPosition);
        }

        public void ConnectInputVoltage(ConnectInputFlagsEnum set)
        {
            Realizer.ConnectInputVoltage(set);
        }

        public float MeasureLineChangeResponseTime(LineChangeResponseEnum line, float timeDelay)
        {
            return Realizer.MeasureLineChangeResponseTime(line, timeDelay);
        }

        public void RunLoopCurrent(float current)
        {
            Realizer.RunLoopCurrent(current);
        }

        public void MeasureRampEndCurrent(out float endCurrent)
        {
            Realizer.MeasureRampEndCurrent(out endCurrent);
        }

        public void MeasureRelaysHysteresis(RelaysEnum relaysPosition, out float downDropOut, out float downPickUp, out float upPickUp, out float upDropOut)
        {
            Realizer.MeasureRelaysHysteresis(relaysPosition, out downDropOut, out downPickUp, out upPickUp, out upDropOut);
        }

        public void MeasureCodingResistor(out float resistance)
        {
            Realizer.MeasureCodingResistor(out resistance);
        }

        #endregion

        #region IUK

        /// <summary>
        /// These are the calibrator memory operations. ReadMemoryCalibrator calls ReadMemoryPartial
        /// with no device-name argument, unlike ReadMemory above.
        /// </summary>
        public void SaveMemoryCalibrator()
        {
            this.RealizerCalibrator.SaveMemory();
        }

        public byte[] ReadMemoryCalibrator()
        {
            return this.RealizerCalibrator.ReadMemoryPartial();
        }

        public float GetFromInternalMemoryCalibrator(string parameterName)
        {
            return this.RealizerCalibrator.GetFromInternalMemory(parameterName);
        }

        public void SetIntoInternalMemoryCalibrator(string parameterName, float paramaterValue)
        {
            this.RealizerCalibrator.SetIntoInternalMemory(parameterName, paramaterValue);
        }

        public void SetIntoInternalMemoryCalibrator(ushort address, byte value)
        {
            this.RealizerCalibrator.SetIntoInternalMemory(address, value);
        }

        public float MeasRefResistanceCalibrator()
        {
            return this.RealizerCalibrator.MeasRefResistance();
        }
        #endregion



    }
}
