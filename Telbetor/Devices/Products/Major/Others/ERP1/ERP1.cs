/*
 * Represents the ERP1 as a product built on EepromProductPattern with its own serial controller,
 * adding a clamps-channel setting forwarded to the Realizer. Calibration and checking mode both
 * reduce to whether device discovery succeeds.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1;
using Telbetor.Devices.Products.Major.Properties;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Major.Others.ERP1
{
    [ComponentDataStoragePlace("ERP1")]
    public class ERP1 : EepromProductPattern<ERP1SerialController, ERP1SerialPortCommunication<ERP1FrameBuilder>, ERP1FrameBuilder>, ISetClampsChannel
    {
        public override int DeviceSystemId => 41;
        public override string Name => Resources.ERP1;
        /// <summary>
        /// All four arguments reach the Realizer unchanged; each multiplier is a byte, limited to
        /// 0–255.
        /// </summary>
        public void SetClampsChannel(ClampsTypeEnum clampsType, MultiplicityEnum multiplicity, byte multiplier1, byte multiplier2)
        {
            this.Realizer.SetClampsChannel(clampsType, multiplicity, multiplier1, multiplier2);
        }
        public override void EnterCalibration()
        {

        }
        public override void EnterUserMode()
        {

        }
        public override bool CheckCalibrationMode()
        {
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }
        /// <summary>
        /// Reuses the calibration test, so both modes report the same discovery result.
        /// </summary>
        public override bool CheckCheckingMode() => CheckCalibrationMode();
    }
}
