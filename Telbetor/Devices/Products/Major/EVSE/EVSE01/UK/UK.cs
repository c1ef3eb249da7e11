/*
 * Models the standalone UK calibrator of an EVSE01 set and exposes only IUK operations. Every
 * memory, date and reference-resistance call forwards to the inherited Realizer controller; these
 * are the same operations EV routes to its separate RealizerCalibrator. Entering calibration or
 * user mode does nothing. Both mode checks return the result of a discovery exchange.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE01.UK;
using Telbetor.Devices.Products.Major.Properties;
using System;

namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.UK
{
    [ComponentDataStoragePlace("UK")]
    public class UK :
        EepromProductPattern<UKSerialController, UKSerialPortCommunication<UKFrameBuilder>, UKFrameBuilder>,
        IUK
    {
        public override int DeviceSystemId
        {
            get
            {
                // This system id is the same one EV returns.
                return (int)EDeviceSystemId.DeviceKuUkEvse;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.UKEVSE;
            }
        }

        public override void EnterCalibration()
        {
        }

        public override void EnterUserMode()
        {

        }

        /// <summary>
        /// True when the discovery exchange succeeds. CheckCheckingMode returns the same result.
        /// </summary>
        public override bool CheckCalibrationMode()
        {
            return this.ObtainDeviceDiscoveryParameters().OperationResult;
        }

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

        /// <summary>
        /// ReadMemoryPartial is called without arguments here, whereas EV passes a device-name copy
        /// for its own memory.
        /// </summary>
        public byte[] ReadMemoryCalibrator()
        {
            return Realizer.ReadMemoryPartial();
        }

        public void SaveMemoryCalibrator()
        {
            Realizer.SaveMemory();
        }

        public float GetFromInternalMemoryCalibrator(string parameterName)
        {
            return Realizer.GetFromInternalMemory(parameterName);
        }

        public void SetIntoInternalMemoryCalibrator(string parameterName, float paramaterValue)
        {
            Realizer.SetIntoInternalMemory(parameterName, paramaterValue);
        }

        /// <summary>
        /// Byte-level write at a raw address, alongside the name-based float write above.
        /// </summary>
        public void SetIntoInternalMemoryCalibrator(UInt16 address, byte value)
        {
            Realizer.SetIntoInternalMemory(address, value);
        }

        public float MeasRefResistanceCalibrator()
        {
            return Realizer.MeasRefResistance();
        }
    }
}
