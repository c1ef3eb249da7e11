/*
 * Holds one MRU20Parameters.Frequency value behind a read/write property; a new instance starts
 * with that enum's default value.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU20
{
    public class Frequency
    {
        private MRU20Parameters.Frequency m_Frequency;

        public Frequency()
        {

        }
        public MRU20Parameters.Frequency FrequencyOfMRU
        {
            get { return m_Frequency; }
            set { m_Frequency = value; }
        }
    }
}
