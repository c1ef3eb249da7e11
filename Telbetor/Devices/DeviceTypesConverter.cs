/*
 * Turns a numeric device type code into its localized name in a requested culture. It switches the
 * shared Resources.Culture to that culture, reads the resource string chosen by the switch and
 * then restores the earlier culture. While the call runs, every resource read in this assembly
 * sees the requested culture. Codes without a case come back as their decimal digits.
 */
using System;
using System.Globalization;

namespace Telbetor.Devices
{
    public static class DeviceTypesConverter
    {
        /// <summary>
        /// Converts a device type number to a name
        /// </summary>
        /// <param name="typeNumber">Device type number</param>
        /// <returns>The device type name</returns>
        public static string DeviceTypeNameConverter(UInt32 typeNumber, CultureInfo certificateCulture)
        {
            // Keeps the culture in effect before the call so it can be put back after the lookup.
            CultureInfo thisApplicationCulture = Properties.Resources.Culture;
            // Resources.Culture is a static property, so this change is global rather than per
            // call or per thread until the restore below.
            Properties.Resources.Culture = certificateCulture;

            string deviceTypeName;

            // Cases are listed out of numeric order, and each code from 0 to 33 has its own
            // resource; for example, 1 gives the C_Ammeter string and 18 gives C_CapacityDecade.
            switch (typeNumber)
            {
                case 1:
                    deviceTypeName = Properties.Resources.C_Ammeter;
                    break;
                case 2:
                    deviceTypeName = Properties.Resources.C_Calibrator;
                    break;
                case 18:
                    deviceTypeName = Properties.Resources.C_CapacityDecade;
                    break;
                case 3:
                    deviceTypeName = Properties.Resources.C_HighVoltageSupply;
                    break;
                case 9:
                    deviceTypeName = Properties.Resources.C_HVResistanceDecade;
                    break;
                case 10:
                    deviceTypeName = Properties.Resources.C_ImpactResistanceDecade;
                    break;
                case 4:
                    deviceTypeName = Properties.Resources.C_KnobPositioner;
                    break;
                case 5:
                    deviceTypeName = Properties.Resources.C_LinearPowerSupply;
                    break;
                case 11:
                    deviceTypeName = Properties.Resources.C_LVResistanceDecade;
                    break;
                case 15:
                    deviceTypeName = Properties.Resources.C_MultiCalibrator;
                    break;
                case 6:
                    deviceTypeName = Properties.Resources.C_Multimeter;
                    break;
                case 7:
                    deviceTypeName = Properties.Resources.C_Oscilloscope;
                    break;
                case 12:
                    deviceTypeName = Properties.Resources.C_PowerResistanceDecade;
                    break;
                case 16:
                    deviceTypeName = Properties.Resources.C_PQMCalibrator;
                    break;
                case 19:
                    deviceTypeName = Properties.Resources.C_PATCalibrator;
                    break;
                case 8:
                    deviceTypeName = Properties.Resources.C_RCDSimulator;
                    break;
                case 13:
                    deviceTypeName = Properties.Resources.C_SignalTower;
                    break;
                case 17:
                    deviceTypeName = Properties.Resources.C_SoilElectrodeSimulator;
                    break;
                case 0:
                    deviceTypeName = Properties.Resources.C_Unclassified;
                    break;
                case 14:
                    deviceTypeName = Properties.Resources.C_VoltageTester;
                    break;
                case 22:
                    deviceTypeName = Properties.Resources.C_StandardResistor;
                    break;
                case 25:
                    deviceTypeName = Properties.Resources.C_InfraredCalibrator;
                    break;
                case 20:
                    deviceTypeName = Properties.Resources.C_Ohmmeter;
                    break;
                case 21:
                    deviceTypeName = Properties.Resources.C_LoopResistanceDecade;
                    break;
                case 24:
                    deviceTypeName = Properties.Resources.C_SolarSimulator;
                    break;
                case 23:
                    deviceTypeName = Properties.Resources.C_VoltageCell;
                    break;
                case 26:
                    deviceTypeName = Properties.Resources.C_ReferenceInductance;
                    break;
                case 27:
                    deviceTypeName = Properties.Resources.C_AutoIsoTester;
                    break;
                case 28:
                    deviceTypeName = Properties.Resources.C_HVStandardResistor;
                    break;
                case 29:
                    deviceTypeName = Properties.Resources.C_ThreePhaseCalibrator;
                    break;
                case 30:
                    deviceTypeName = Properties.Resources.C_Luxmeter;
                    break;
                case 31:
                    deviceTypeName = Properties.Resources.C_FunctionGenerator;
                    break;
                case 32:
                    deviceTypeName = Properties.Resources.C_HelmholzDriver;
                    break;
                case 33:
                    deviceTypeName = Properties.Resources.C_AZP1;
                    break;
                default:
                    // An unknown code becomes its number as text; for example, 40 gives "40".
                    deviceTypeName = string.Empty + typeNumber;
                    break;
            }

            // Restored so later resource reads use the earlier culture again.
            Properties.Resources.Culture = thisApplicationCulture;

            return deviceTypeName;
        }
    }
}
