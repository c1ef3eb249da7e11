/*
 * Holds the shared device model for the MIC30 family. MIC30Pattern ties a product to an
 * EEPROM-based pattern whose serial controller type is chosen by each subclass, and passes every
 * device command on to the Realizer object after casting it to the generic MIC30SerialController.
 * MIC30PatternSerialController fills the table that maps parameter names to EEPROM addresses,
 * which the MIC30 and MIC10 controllers inherit. Calibration mode and checking mode are both
 * detected through one discovery request, and measurement uncertainty is computed by a
 * MIC30-specific formula.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Interfaces;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom;
using Telbetor.Devices.Products.Communication.Eeprom.Families;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC30;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.MIC.MIC30
{
    /// <summary>
    /// TSerialController must derive from MIC30PatternSerialController and have a parameterless
    /// constructor, so each device built on this pattern gets the same address table and command
    /// set.
    /// </summary>
    public abstract class MIC30Pattern<TSerialController> : EepromProductPattern<TSerialController, MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>
        , ISwitchHVOff, IVoltageNoScaleMeasure, IResetDiagnosticTimers, ICheckMeasure, IHVSetVoltageCurrentCalibration, ISwitchCurrentSourceRCONT, ISwitchCurrentSourceRCONTOff, IUncertaintyOfMeasurement, ICalibrationTime, IMemoryDeviceParameter
        where TSerialController : MIC30PatternSerialController, new()
    {
        #region ISwitchHVOff Members

        /// <summary>
        /// Every command method below repeats this explicit cast of Realizer. If Realizer is not a
        /// MIC30SerialController over these communication and frame-builder types at run time, the
        /// cast throws InvalidCastException before any command is sent.
        /// </summary>
        public void SwitchHVOff()
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).SwitchHVOff();
        }

        #endregion

        #region IVoltageNoScaleMeasure Members

        /// <summary>
        /// The channel byte is passed through as given, so any range check is up to the controller,
        /// which also assigns Value.
        /// </summary>
        public void VoltageNoScaleMeasure(byte channel, out float Value)
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).VoltageNoScaleMeasure(channel, out Value);
        }

        #endregion

        #region IResetDiagnosticTimers Members

        public void ResetDiagnosticTimers()
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).ResetDiagnosticTimers();
        }

        #endregion

        #region ICheckMeasure Members

        public void CheckMeasure(byte channel, out float value)
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).CheckMeasure(channel, out value);
        }

        #endregion

        #region IHVSetVoltageCurrentCalibration Members

        public void HVSetVoltageCurrentCalibration(ushort HvVoltage)
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).HVSetVoltageCurrentCalibration(HvVoltage);
        }

        #endregion

        #region ISwitchCurrentSourceRCONT Members

        public void SwitchCurrentSourceRCONT()
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).SwitchCurrentSourceRCONT();
        }

        #endregion

        #region ISwitchCurrentSourceRCONTOff Members


        public void SwitchCurrentSourceRCONTOff()
        {
            ((MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>)Realizer).SwitchCurrentSourceRCONTOff();
        }

        #endregion

        #region IProductPattern Members

        /// <summary>
        /// Both mode switches are empty, so entering calibration or user mode sends nothing to the
        /// device.
        /// </summary>
        public override void EnterCalibration()
        {
        }

        public override void EnterUserMode()
        {
        }
        #endregion

        #region ICheckDeviceMode Members

        public override bool CheckCalibrationMode()
        {
            // The device counts as being in calibration mode whenever the discovery request
            // reports success.
            return ObtainDeviceDiscoveryParameters().OperationResult;
        }

        public override bool CheckCheckingMode()
        {
            // Checking mode uses the same test, so the two checks always give the same answer.
            return CheckCalibrationMode();
        }

        #endregion

        #region IUncertaintyOfMeasurement Members

        public UncertaintyOfMeasurementResult Uncertainty(double measurementValue, MeasurementFunction measurementFunction)
        {
            // The result depends only on the measured value and function, not on this device
            // instance.
            return UncertaintyOfMeasurement.UncertaintyMIC30(measurementValue, measurementFunction);
        }

        #endregion

        #region ICalibrationTime Members

        public ushort GetCalibrationTimeStartAddress()
        {
            // This fixed address lies past 0x007F, the last byte of the parameter table set up
            // below, so the two areas do not overlap.
            return 0x0086;
        }

        #endregion
    }


    /// <summary>
    /// Its constructor is the only place the family's parameter addresses are registered, and
    /// MIC30SerialController and MIC10SerialController add nothing to it.
    /// </summary>
    public class MIC30PatternSerialController : MIC30SerialController<MIC30SerialPortCommunication<MIC30FrameBuilder>, MIC30FrameBuilder>
    {
        public MIC30PatternSerialController()
        {
            // Each value takes 4 bytes and each A/B pair takes 8, so pair n starts at 8·n with B
            // at +4. For example, A_CURR_3_DC is pair 4+3 = 7, which gives 7·8 = 56 = 0x38.
            base.DeviceParameterMemoryLocation.Add("A_VOLT_0_DC", 0x0000);
            base.DeviceParameterMemoryLocation.Add("B_VOLT_0_DC", 0x0004);
            base.DeviceParameterMemoryLocation.Add("A_VOLT_1_DC", 0x0008);
            base.DeviceParameterMemoryLocation.Add("B_VOLT_1_DC", 0x000C);
            base.DeviceParameterMemoryLocation.Add("A_VOLT_2_DC", 0x0010);
            base.DeviceParameterMemoryLocation.Add("B_VOLT_2_DC", 0x0014);
            base.DeviceParameterMemoryLocation.Add("A_VOLT_3_DC", 0x0018);
            base.DeviceParameterMemoryLocation.Add("B_VOLT_3_DC", 0x001C);
            base.DeviceParameterMemoryLocation.Add("A_CURR_0_DC", 0x0020);
            base.DeviceParameterMemoryLocation.Add("B_CURR_0_DC", 0x0024);
            base.DeviceParameterMemoryLocation.Add("A_CURR_1_DC", 0x0028);
            base.DeviceParameterMemoryLocation.Add("B_CURR_1_DC", 0x002C);
            base.DeviceParameterMemoryLocation.Add("A_CURR_2_DC", 0x0030);
            base.DeviceParameterMemoryLocation.Add("B_CURR_2_DC", 0x0034);
            base.DeviceParameterMemoryLocation.Add("A_CURR_3_DC", 0x0038);
            base.DeviceParameterMemoryLocation.Add("B_CURR_3_DC", 0x003C);
            base.DeviceParameterMemoryLocation.Add("A_CURR_4_DC", 0x0040);
            base.DeviceParameterMemoryLocation.Add("B_CURR_4_DC", 0x0044);
            base.DeviceParameterMemoryLocation.Add("A_CURR_5_DC", 0x0048);
            base.DeviceParameterMemoryLocation.Add("B_CURR_5_DC", 0x004C);
            base.DeviceParameterMemoryLocation.Add("A_CURR_6_DC", 0x0050);
            base.DeviceParameterMemoryLocation.Add("B_CURR_6_DC", 0x0054);
            base.DeviceParameterMemoryLocation.Add("A_CURR_7_DC", 0x0058);
            base.DeviceParameterMemoryLocation.Add("B_CURR_7_DC", 0x005C);
            base.DeviceParameterMemoryLocation.Add("A_CURR_8_DC", 0x0060);
            base.DeviceParameterMemoryLocation.Add("B_CURR_8_DC", 0x0064);

            // The RCONT, BAT and RBEEP pairs keep the 8-byte spacing, following straight on from
            // B_CURR_8_DC at 0x0064.
            base.DeviceParameterMemoryLocation.Add("A_RCONT", 0x0068);
            base.DeviceParameterMemoryLocation.Add("B_RCONT", 0x006C);

            base.DeviceParameterMemoryLocation.Add("A_BAT", 0x0070);
            base.DeviceParameterMemoryLocation.Add("B_BAT", 0x0074);

            base.DeviceParameterMemoryLocation.Add("A_RBEEP", 0x0078);
            base.DeviceParameterMemoryLocation.Add("B_RBEEP", 0x007C);
        }
    }

    /// <summary>
    /// This shares its name with the generic MIC30SerialController cast to above, and C# tells the
    /// two apart by their number of type parameters.
    /// </summary>
    [ComponentDataStoragePlace("MIC30SerialController")]
    [ComponentDescription("CID_MIC30SerialController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnceToSession)]
    public class MIC30SerialController : MIC30PatternSerialController
    {
        public MIC30SerialController()
            : base()
        {
        }
    }
}
