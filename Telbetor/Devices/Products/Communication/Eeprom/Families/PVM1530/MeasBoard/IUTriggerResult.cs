/*
 * Holds an average current, an average voltage and a time in milliseconds as floats, all set by
 * the constructor and writable afterwards.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PVM1530.MeasBoard
{
    public class IUTriggerResult
    {
        public float IAvg { get; set; }

        public float UAvg { get; set; }

        public float TimeInMilliseconds { get; set; }

        public IUTriggerResult(float current, float voltage, float timeInMilliseconds)
        {
            IAvg = current;
            UAvg = voltage;
            TimeInMilliseconds = timeInMilliseconds;
        }
    }
}
