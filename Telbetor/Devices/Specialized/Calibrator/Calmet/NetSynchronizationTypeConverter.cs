/*
 * Supplies the two allowed net-synchronization strings, external then internal, from resources.
 * The converter shows them as the only choices for the settings property, so a property grid
 * offers a fixed drop-down list.
 */
using Telbetor.Devices.Specialized.Properties;
using System.ComponentModel;

namespace Telbetor.Devices.Specialized.Calibrator.Calmet
{    

    public class NetSynchronizationType
    {
        public string[] GetValues()
        {
            // The order matters: SetDefault takes index 0, so external synchronization is the
            // default.
            return new string[2] { Resources.C_NetExternalSynchro, Resources.C_NetInternalSynchro };

        }
    }

    /// <summary>
    /// Класс - конвертор типа синхронизации.
    /// </summary>
    public class NetSynchronizationTypeConverter : TypeConverter
    {
        //method. Признак доступности стандартных значений.
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        //method. Признак возможности пользовательского описания.
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Returning true marks the list as exclusive, so editors such as PropertyGrid allow
            // only these values and no free text.
            return true;
        }

        //method. Стандартные значения.
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            NetSynchronizationType netSynchronizationType = new NetSynchronizationType();

            // A new list is built on each call from the current resource strings.
            return new TypeConverter.StandardValuesCollection(netSynchronizationType.GetValues());
        }        
    }
}
