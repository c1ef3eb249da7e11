/*
 * Stands in for a function generator that the operator sets by hand. Each interface call only
 * shows an info message built from a resource format string, the value and the source number.
 * Nothing is sent to any instrument, so the calls have no order or state between them.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.FunctionGenerator;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using System.Globalization;
using Telbetor.Utilities;

namespace Telbetor.Devices.Specialized.FunctionGenerator.Manual
{
    [ComponentDataStoragePlace("ManualFunctionGeneratorController")]
    [ComponentDescription("CID_ManualFunctionGeneratorController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.Manual)]
    public class ManualFunctionGeneratorController : ManualDeviceController<ManualSimpleControllerSettings>, IFunctionGeneratorFunctionality
    {
        #region Public members

        /// <summary>
        /// There is nothing to push to a device, so applying settings always reports success.
        /// </summary>
        public override bool ApplySettings() => true;

        /// <summary>
        /// The value is shown with up to five decimals in the current culture, then a space and
        /// Units.Volt. For example, 1.2345678 becomes 1.23457 under en-US, and 2.0 becomes 2.
        /// </summary>
        public void SetAplitude(int source, double amplitude) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGenerator_SetAplitude, amplitude.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Volt, source));

        public void SetFrequency(int source, double frequency) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGenerator_SetFrequency, frequency.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Hz, source));

        public void SetFunctionShape(int source, Shapes shape) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGenerator_SetShape, shape.ToString(), source));

        public void SetOffset(int source, double offset) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGenerator_SetOffset, offset.ToString("0.#####", CultureInfo.CurrentCulture) + " " + Units.Volt, source));

        /// <summary>
        /// Reuses the oscilloscope enable and disable texts and appends a space and the source
        /// number, rather than formatting the number into the string.
        /// </summary>
        public void SetChannelEnable(int source, bool enable) =>
            base.ShowInfo((enable ? Resources.M_Oscilloscope_EnableChannel : Resources.M_Oscilloscope_DisableChannel) + " " + source);

        public void SetImpedance(int source, Impedances impedance) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGeneratorSetImpedance, impedance.ToString(), source));

        public void SetUnit(int source, GeneratorUnits unit) =>
            base.ShowInfo(string.Format(Resources.M_FunctionGenerator_SetUnit, unit.ToString(), source));

        #endregion
    }
}
