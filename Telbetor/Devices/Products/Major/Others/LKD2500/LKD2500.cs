/*
 * LKD2500 product on the EEPROM pattern. Entering calibration or user mode does nothing, both mode
 * checks pass whenever device discovery succeeds, and serial number reads and writes go to the
 * controller.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.LKD2500;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.Others.LKD2500
{
    /// <summary>
    /// <para>CID_LKD2500</para>
    /// </summary>
    [ComponentDataStoragePlace("LKD2500")]
    public class LKD2500 : EepromProductPattern<LKD2500SerialController,
        LKD2500SerialPortCommunication<LKD2500FrameBuilder>, LKD2500FrameBuilder>, ISerialNumber, IMemoryDeviceParameter
    {
        #region Properties
        /// <inheritdoc />
        public override int DeviceSystemId => 127;

        /// <inheritdoc />
        public override string Name => Resources.LKD2500;
        #endregion

        #region Methods
        /// <inheritdoc />
        public override void EnterCalibration()
        {
        }

        /// <inheritdoc />
        public override void EnterUserMode()
        {
        }

        /// <inheritdoc />
        public override bool CheckCalibrationMode()
        {
            // Runs a full discovery exchange with the device and returns true only if discovery
            // reports success, so an unreachable device reads as not in calibration mode.
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        /// <inheritdoc />
        public override bool CheckCheckingMode()
        {
            // Uses the same discovery test as calibration mode, so the two modes are not told
            // apart.
            return CheckCalibrationMode();
        }
        #endregion

        #region ISerialNumber members

        /// <inheritdoc />
        string ISerialNumber.GetSerialNumber()
        {
            // Explicit member, reachable only through an ISerialNumber reference; it calls the
            // controller directly.
            return Realizer.ObtainSerialNumber();
        }

        /// <inheritdoc />
        void ISerialNumber.SetSerialNumber(string serialNumber)
        {
            Realizer.SetSerialNumber(serialNumber);
        }
        #endregion
    }
}
