/*
 * Holds one state row: an id, a name, a status flag and a read-only flag.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530
{
    public class StateRowHelper
    {
        public int StateId { get; set; }
        public string StateName { get; set; }
        public bool StateStatus { get; set; }
        public bool ReadOnly { get; set; }
    }
}
