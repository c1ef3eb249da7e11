/*
 * Serial-port controller settings that add a NetSynchronization choice, which a property grid
 * offers as a fixed list of two localized strings through a type converter. SetDefault selects the
 * first of these strings. RangesDecoder separately maps a voltage or current value onto a range
 * number from 1 to 4 and throws for negative or too large inputs.
 */
namespace Telbetor.Devices.Specialized.Calibrator.CalmetC300
{
    #region Using


    using Telbetor.Devices;
    using Telbetor.Devices.Specialized;
    using Telbetor.Devices.Specialized.Properties;
    using Telbetor.Enums;
    using Telbetor.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    #endregion Using

    [RefreshPropertiesAttribute(RefreshProperties.All)]
    public class NetSynchronizationControllerSettings : SerialPortDeviceControllerSettings
    {

        #region Fields

        string m_NetSynchronization;

        #endregion Fields

        #region Properties

        [Telbetor.ComponentModel.GlobalizedProperty("C_NetSynchronization", "C_NetSynchronizationDesc", "C_CategoryDevices"),
        TypeConverter(typeof(NetSynchronizationTypeConverter)), RefreshPropertiesAttribute(RefreshProperties.All)]
        public string NetSynchronization
        {
            get
            {
                return m_NetSynchronization;
            }
            set
            {
                m_NetSynchronization = value;
            }

        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The base defaults are applied first, and then the synchronization field is overwritten.
        /// </summary>
        public override void SetDefault()
        {
            base.SetDefault();

            var converter = new NetSynchronizationTypeConverter();
            var values = new string[converter.GetStandardValues().Count];
            // The values come from a second converter instance. Both instances return the same two
            // strings, so values[0] is C_NetExternalSynchro.
            new NetSynchronizationTypeConverter().GetStandardValues().CopyTo(values, 0);

            m_NetSynchronization = values.ElementAt(0);
        }

        #endregion Methods
    }

    public class NetSynchronizationType
    {
        #region Methods

        public string[] GetValues()
        {

            return new string[] { Resources.C_NetExternalSynchro, Resources.C_NetInternalSynchro };

        }

        #endregion Methods
    }

    public class NetSynchronizationTypeConverter : TypeConverter
    {
        #region Methods

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive means the grid offers only the listed strings and not free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new NetSynchronizationType().GetValues());
        }

        #endregion Methods
    }

    public static class RangesDecoder
    {
        #region Methods

        public static ushort VoltageRange(double voltage)
        {
            // The bounds are inclusive, so 0 and 560.0 are accepted. NaN fails both comparisons
            // and ends at range 4.
            if (voltage < 0 || voltage > 560.0)
            { throw new ArgumentOutOfRangeException("VoltageRange"); }
            // Each step's upper bound is exclusive: for example, 60.0 gives 2 and 250.0 gives 4.
            if (voltage < 60.0)
            { return 1; }
            else if (voltage < 130.0)
            { return 2; }
            else if (voltage < 250.0)
            { return 3; }
            return 4;
        }

        public static ushort CurrentRange(double current)
        {
            if (current < 0 || current > 100.0)
            { throw new ArgumentOutOfRangeException(); }
            // For example, 0.5 gives 2, 5.99 gives 2, and both 20.0 and 100.0 give 4.
            if (current < 0.5)
            { return 1; }
            else if (current < 6.0)
            { return 2; }
            else if (current < 20.0)
            { return 3; }
            return 4;
        }

        #endregion Methods
    }
}
