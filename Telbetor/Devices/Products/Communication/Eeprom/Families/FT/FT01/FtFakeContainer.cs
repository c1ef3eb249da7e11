/*
 * Keeps a table of fake device measurements, keyed by FtFakeDeviceMeasurements with float values,
 * plus fixed lists of display errors, charging statuses and meter states. The constructor and
 * SetDefaultFakeValues fill the table from GetDefaultFakeValues, so a reset restores the
 * construction-time contents, and AddToFakeValues overrides single entries in between.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using System.Collections;
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01
{
    public class FtFakeContainer
    {
        /// <summary>
        /// Keys and values are stored boxed, so lookups must pass the enum value itself; its
        /// integer value will not match.
        /// </summary>
        public Hashtable FakeValues = new Hashtable();

        public FtFakeContainer()
        {
            foreach (var v in GetDefaultFakeValues())
            {
                FakeValues.Add(v.Item1, v.Item2);
            }
        }

        /// <summary>
        /// Replaces an existing entry instead of calling Hashtable.Add, which throws on a duplicate
        /// key.
        /// </summary>
        public void AddToFakeValues(object key, object value)
        {
            var ht = FakeValues;
            if (ht.ContainsKey(key))
                ht[key] = value;
            else
                ht.Add(key, value);
        }

        public void SetDefaultFakeValues()
        {
            // Clearing first is needed because Add below throws on any key still present.
            FakeValues.Clear();
            foreach (var v in GetDefaultFakeValues())
            {
                FakeValues.Add(v.Item1, v.Item2);
            }
        }

        /// <summary>
        /// Expression-bodied, so each access builds a new list and changes to a returned list are
        /// not kept.
        /// </summary>
        public static List<ErrorDisplay> ListOfDisplayErrors => [ErrorDisplay.NONE, ErrorDisplay.COMMUNICATION, ErrorDisplay.INIT_TEST];

        public static List<SmsContainerChargingStatus> ListOfChargingStatus =>
        [
            SmsContainerChargingStatus.BATT_CHRG_SMS_NO_CHARGING,
            SmsContainerChargingStatus.BATT_CHRG_SMS_CHARGING
        ];

        public static List<MeterState> ListOfMeterStateWarningsErrors =>
        [
            MeterState.Idle,
            MeterState.WarningHardwareOverCurrent,
            MeterState.WarningShortCircuit
        ];

        /// <summary>
        /// Each key appears once, which the Add calls in the constructor and reset depend on.
        /// </summary>
        private static List<(FtFakeDeviceMeasurements, float)> GetDefaultFakeValues() =>
        [
            (FtFakeDeviceMeasurements.Uiso, 100f),
            (FtFakeDeviceMeasurements.Ihv, 0.008f),
            (FtFakeDeviceMeasurements.Ir, 0.006f),
            (FtFakeDeviceMeasurements.Ic, 0.002f),
            (FtFakeDeviceMeasurements.Ibreakdown, 0.008f),
            (FtFakeDeviceMeasurements.Ubreakdown, 100f),
            (FtFakeDeviceMeasurements.I1, 0.002f),
            (FtFakeDeviceMeasurements.I2, 0.008f),
            (FtFakeDeviceMeasurements.I3, 0.002f),
            (FtFakeDeviceMeasurements.PreU, 10f),
            (FtFakeDeviceMeasurements.PercentFluctuation, 0f),
            (FtFakeDeviceMeasurements.AdapterCode, 0f),
            (FtFakeDeviceMeasurements.AdapterState, 0f)
        ];

    }
}
