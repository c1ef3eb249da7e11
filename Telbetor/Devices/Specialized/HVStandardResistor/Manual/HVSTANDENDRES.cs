/*
 * Runs a standard resistor that an operator connects by hand. Instead of switching hardware, each
 * request becomes a prompt that names the resistance in readable units. The controller remembers
 * the last value it asked for. Repeated requests for that same value are skipped, and the
 * disconnect prompt can name what was connected. SecureDevice reuses the disconnect path. The
 * model-specific subclasses add only a storage place, a description key and an uncertainty method,
 * so they all share the prompt logic and its remembered state.
 */
using System;
using System.Globalization;
using Telbetor.ComponentModel;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.HVStandardResistor.Manual
{
    /// <summary>
    /// Opened at application start and driven only by operator prompts. ApplySettings has nothing
    /// to send, so it always reports success.
    /// </summary>
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_HVManualStandardResistorController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    public class HVManualStandardResistorController : ManualDeviceController<ManualSimpleControllerSettings>,
        IHVStandardResistanceFunctionality, ISecureDevice
    {
        /// <summary>
        /// double.MinValue means "nothing connected". No real resistance equals it, so the first
        /// ConnectResistance call always prompts.
        /// </summary>
        private double _actuallResistance = double.MinValue;

        /// <summary>
        /// The thresholds sit one decade above each prefix. For example, 5e12 is shown in the G
        /// range as "5000 [GΩ]", and 1e13 as "10 [TΩ]". G10 keeps up to ten significant digits.
        /// </summary>
        public static string ConvertResistanceToString(double resistance)
        {
            // The checks run from the largest prefix down, so the first threshold a value reaches
            // picks its unit. Zero and negative values skip every branch and are printed in plain
            // ohms.
            if (resistance >= 1e13)
            {
                return (resistance / 1e12).ToString("G10", CultureInfo.InvariantCulture) + " [T" + Units.Ohm + "]";
            }

            if (resistance >= 1e10)
            {
                return (resistance / 1e9).ToString("G10", CultureInfo.InvariantCulture) + " [G" + Units.Ohm + "]";
            }

            if (resistance >= 1e7)
            {
                return (resistance / 1e6).ToString("G10", CultureInfo.InvariantCulture) + " [M" + Units.Ohm + "]";
            }

            // At the boundary, 9999 gives "9999" with the bare ohm unit, while 1e4 gives "10" with
            // the k prefix.
            if (resistance >= 1e4)
            {
                return (resistance / 1e3).ToString("G10", CultureInfo.InvariantCulture) + " [k" + Units.Ohm + "]";
            }

            return resistance.ToString("G10", CultureInfo.InvariantCulture) + " [" + Units.Ohm + "]";
        }

        /// <summary>
        /// Only resistance is used here. Neither ref argument is changed, so callers get back
        /// exactly what they passed in.
        /// </summary>
        public void ConnectResistance(ref double resistance, ref double imax)
        {
            // Exact floating-point equality is used, so a value that differs only by rounding
            // still triggers a new prompt.
            if (resistance == _actuallResistance)
            {
                return;
            }

            // The remembered value changes only after ShowInfo returns. If the prompt throws, the
            // old value stays and the next call prompts again.
            ShowInfo(string.Format(Resources.M_ConnectStandardResistanceToDevice, ConvertResistanceToString(resistance)));
            _actuallResistance = resistance;
        }

        public void DisconnectResistance()
        {
            // The prompt names the last connected value. Before any connection, or after a
            // disconnect, it shows double.MinValue.
            ShowInfo(string.Format(Resources.M_DisconnectStandardResistor, ConvertResistanceToString(_actuallResistance)));
            // Resetting to the sentinel means the next ConnectResistance prompts even for the
            // value that was just disconnected.
            _actuallResistance = double.MinValue;
        }

        public override bool ApplySettings()
        {
            return true;
        }

        /// <summary>
        /// Always shows the disconnect prompt, even when nothing was connected. That matters when
        /// the device is secured without any prior connection.
        /// </summary>
        public void SecureDevice()
        {
            DisconnectResistance();
        }
    }

    /// <summary>
    /// Each subclass below pairs a storage place with a description resource key and inherits all
    /// prompt behaviour. Only the Uncertainty member is added.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\HVSR-1-1M")]
    [ComponentDescription("CID_HVSR_1_1M_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_1M : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        /// <summary>
        /// Because this class also implements IUncertaintyOfMeasurement, the cast in the resistor
        /// device's Uncertainty method succeeds when this controller is attached.
        /// </summary>
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-2M")]
    [ComponentDescription("CID_HVSR_1_2M_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_2M : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-36T")]
    [ComponentDescription("CID_HVSR_1_36T_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_36T : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-3_3M")]
    [ComponentDescription("CID_HVSR_1_3_3M_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_3_3M : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-40T")]
    [ComponentDescription("CID_HVSR_1_40T_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_40T : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-5T")]
    [ComponentDescription("CID_HVSR_1_5T_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_5T : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-9M")]
    [ComponentDescription("CID_HVSR_1_9M_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_9M : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\HVSR-1-9T")]
    [ComponentDescription("CID_HVSR_1_9T_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_1_9T : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    /// <summary>
    /// The storage place path and the description key are written independently of each other. A
    /// change to one is not reflected in the other.
    /// </summary>
    [ComponentDataStoragePlace(@"Manual\HVSR-1-20-500GT")]
    [ComponentDescription("CID_HVSR_8_20_500G_StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerHVSR_8_20_500G : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
    [ComponentDataStoragePlace(@"Manual\TPPDKW088")]
    [ComponentDescription("CID_TPPDKW088StandardResistanceController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.ApplicationStart)]
    internal class HVStandardResistorControllerTPPDKW088 : HVManualStandardResistorController,
        IUncertaintyOfMeasurement
    {
        public UncertaintyOfMeasurementResult Uncertainty(double measurmentValue,
            MeasurementFunction measurementFunction)
        {
            throw new NotImplementedException();
        }
    }
}
