/*
 * Implements impact resistance decades that an operator sets by hand. SetResistance shows a
 * message asking for the value, formatted with an SI prefix, and remembers it so a repeat of the
 * same value shows nothing. The two subclasses change only their storage place and description
 * attributes.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.SF;
using Telbetor.Utilities;
using System;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Impact.Manual
{
    [ComponentDataStoragePlaceAttribute("Manual")]
    [ComponentDescription(nameof(Resources.CID_ManualImpactResistanceDecadeController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDemand)]
    public class ManualImpactResistanceDecadeController : ManualDeviceController<ManualSimpleControllerSettings>, IImpactResistanceDecadeFunctionality, ISecureDevice
    {
        #region Private fields
        
        /// <summary>
        /// Starts at Double.MinValue, so the first request always prompts unless that exact value
        /// is asked for.
        /// </summary>
        private double m_ActuallResistance = Double.MinValue;

        #endregion

        #region Public methods

        /// <summary>
        /// Picks the largest prefix whose threshold the value reaches, e.g. 4.7E6 gives "4.7
        /// [M...]"; values below 1 are scaled to the "m" label, so 0.5 prints as "500
        /// [m...]".
        /// </summary>
        public static string ConvertResistanceToString(double resistance)
        {
            if (resistance >= 1E9)
            {
                return (resistance / 1E9).ToString("G10", System.Globalization.CultureInfo.InvariantCulture) + " [" + "G" + Utilities.Units.Ohm + "]";
            }

            if (resistance >= 1E6)
            {
                return (resistance / 1E6).ToString("G10", System.Globalization.CultureInfo.InvariantCulture) + " [" + "M" + Utilities.Units.Ohm + "]";
            }

            if (resistance >= 1E3)
            {
                return (resistance / 1E3).ToString("G10", System.Globalization.CultureInfo.InvariantCulture) + " [" + "k" + Utilities.Units.Ohm + "]";
            }

            if (resistance >= 1.0)
            {
                return resistance.ToString("G10", System.Globalization.CultureInfo.InvariantCulture) + " [" + Utilities.Units.Ohm + "]";
            }

            // Zero and negative values also fall here, e.g. 0 prints as 0 with the m prefix and -2
            // as -2000.
            return (resistance * 1E3).ToString("G10", System.Globalization.CultureInfo.InvariantCulture) + " [" + "m" + Utilities.Units.Ohm + "]";
        }

        #endregion

        #region implementation of IImpactResistacneDecadeFunctionality

        /// <summary>
        /// Nothing is sent to a manual device, so applying settings always succeeds.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }

        public void SecureDevice()
        {
            // Securing asks the operator to set 0 ohms, shown with the m prefix as 0.
            double resistance = 0.0;
            SetResistance(ref resistance);
        }

        public void SetResistance(ref double resistance)
        {
            // Uses exact double equality, so only the identical value skips the prompt.
            if (resistance == m_ActuallResistance)
            {
                return;
            }

            ShowInfo(Resources.M_LVResistanceDecadeSetResistance + " " + ConvertResistanceToString(resistance));
            // Stored after the message is shown, so the next identical request is skipped.
            m_ActuallResistance = resistance;
        }

        #endregion
    }

    /// <summary>
    /// Behaves exactly like the base controller; only the storage place and description differ.
    /// </summary>
    [ComponentDataStoragePlaceAttribute("Manual" + "\\" + "TPPDKW061")]
    [ComponentDescription(nameof(Resources.CID_TPPDKW061ImpactResistanceDecadeController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDemand)]
    public class TPPDKW061ImpactDecadeController : ManualImpactResistanceDecadeController
    {
    }

    [ComponentDataStoragePlaceAttribute("Manual" + "\\" + "ZE275")]
    [ComponentDescription(nameof(Resources.CID_ZE275ImpactResistanceDecadeController))]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.OnDemand)]
    public class ZE275ImpactDecadeController : ManualImpactResistanceDecadeController
    {
    }
}
