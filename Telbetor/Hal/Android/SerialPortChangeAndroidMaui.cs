/*
 * Android variant that inherits all behaviour from NullSerialPortChangeMonitor unchanged.
 */
namespace Telbetor.Hal.Android
{
    public class SerialPortChangeAndroidMaui : NullSerialPortChangeMonitor
    {
        public SerialPortChangeAndroidMaui()
            : base()
        { }
    }
}
