/*
 * Settings for the Calmet controller that add one string property, the net synchronization type,
 * to the serial-port settings. The property grid offers only the values given by
 * NetSynchronizationTypeConverter, and SetDefault selects the first of them, external
 * synchronization.
 */
using System.ComponentModel;
using Telbetor.ComponentModel;
using Telbetor.Devices.Specialized.Properties;

namespace Telbetor.Devices.Specialized.Calibrator.Calmet
{

    /// <summary>
    /// Настройки контроллера с внутренней и внешней синхронизацией.
    /// </summary>
    [RefreshProperties(RefreshProperties.All)]
    public class NetSynchronizationControllerSettings : SerialPortDeviceControllerSettings
    {

        /// <summary>
        /// Тип синхронизации.
        /// </summary>
        [GlobalizedProperty("C_NetSynchronization", "C_NetSynchronizationDesc", "C_CategoryDevices")]
        [TypeConverter(typeof(NetSynchronizationTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public string NetSynchronization { get; set; }


        public override void SetDefault()
        {
            base.SetDefault();

            // The first converter is used only for the array size; the values are copied from a
            // second instance.
            NetSynchronizationTypeConverter typeConverter = new NetSynchronizationTypeConverter();
            string[] values = new string[typeConverter.GetStandardValues().Count];
            var standardValues = new NetSynchronizationTypeConverter().GetStandardValues();
            standardValues.CopyTo(values, 0);
            // Index 0 is the first entry of NetSynchronizationType.GetValues, the
            // external-synchronization string.
            NetSynchronization = values[0];
           
        }
    }
}
