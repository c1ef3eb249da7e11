/*
 * Holds a name and an integer value as one mutable pair, set through the constructor or the
 * properties.
 */
using System.Windows.Forms;

namespace Telbetor.SF.UI.Controls.CheckedComboBox
{
    public class CheckedComboBoxItem
    {
        private int m_Value;
        private string m_Name;

        /// <summary>
        /// Leaves Name null and Value 0 until they are set.
        /// </summary>
        public CheckedComboBoxItem()
        { }
        public CheckedComboBoxItem(string name, int val)
        {
            m_Name = name;
            m_Value = val;
        }

        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            // For example, name "Low" and value 3 give name: 'Low', value: 3; a null name prints
            // as empty quotes.
            return string.Format("name: '{0}', value: {1}", m_Name, m_Value);
        }
    }
}
