/*
 * Gives the MPI502-family products one abstract base on top of EepromProductPattern, bound to the
 * MPI502 serial port communication and frame builder. Measurements and counter reads go straight
 * to Realizer with their arguments unchanged, so the result types are the controller's own. Mode
 * switching sends nothing, and both mode checks come down to one discovery request. Uncertainty is
 * worked out locally, without a device call.
 */
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Products.Communication;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Container;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Enum;
using Telbetor.Devices.Products.Communication.Eeprom.Families.MPI502.Interfaces;

namespace Telbetor.Devices.Products.Major.MPI.MPI502
{
    /// <summary>
    /// Base of the MPI502-family products (MPI502, MZC304): each measurement forwards to Realizer,
    /// whose controller carries the shared coefficient map.
    /// </summary>
    public abstract class MPI502Pattern<TSerialController> :
        EepromProductPattern<TSerialController, MPI502SerialPortCommunication<MPI502FrameBuilder>, MPI502FrameBuilder>,
        IMeasurements, IDeviceCounters, IUncertaintyOfMeasurement
        where TSerialController : MPI502PatternSerialController, new()
    {
        /// <summary>
        /// The meter answers calibration commands in any mode, so switching sends nothing.
        /// </summary>
        public override void EnterCalibration() { }

        /// <summary>
        /// Leaving calibration is empty too, so a caller can switch in either order without traffic
        /// on the port.
        /// </summary>
        public override void EnterUserMode() { }

        /// <summary>
        /// A device that answers discovery counts as being in calibration mode; a failed discovery
        /// gives false.
        /// </summary>
        public override bool CheckCalibrationMode() => ObtainDeviceDiscoveryParameters().OperationResult;

        /// <summary>
        /// This is the same test, so the two checks are always true or false together.
        /// </summary>
        public override bool CheckCheckingMode() => CheckCalibrationMode();

        public RBeepRContVoltageCurrentResistanceMeasurementResult MeasureRBeepRContVoltageCurrentResistance(RContRBeepChannel channel, RContRBeepDacValue dacValue)
            => Realizer.MeasureRBeepRContVoltageCurrentResistance(channel, dacValue);

        public float MeasureRBeepRContGenerator(RContRBeepChannel channel, ushort dacValue) => Realizer.MeasureRBeepRContGenerator(channel, dacValue);

        public RmsAvgResult MeasurePreVoltage(PreVoltageChannel channel) => Realizer.MeasurePreVoltage(channel);

        public LoopVoltageMeasurementResult MeasureLoopVoltage(LoopVoltageChannel channel) => Realizer.MeasureLoopVoltage(channel);

        public LoopVoltageMeasurementResult MeasureRpe(ResistancePEChannel channel) => Realizer.MeasureRpe(channel);

        public float MeasureRcdRE(RcdREChannel channel) => Realizer.MeasureRcdRE(channel);

        /// <summary>
        /// The clear flag goes to Realizer unchanged.
        /// </summary>
        public DeviceCounters ReadResetCounters(bool clearCounters) => Realizer.ReadResetCounters(clearCounters);

        /// <summary>
        /// Virtual so that a derived product can choose another table; otherwise every derived
        /// product uses the MPI502 table.
        /// </summary>
        public virtual UncertaintyOfMeasurementResult Uncertainty(double measurmentValue, MeasurementFunction measurementFunction)
            => UncertaintyOfMeasurement.UncertaintyMPI502(measurmentValue, measurementFunction);
    }
}
