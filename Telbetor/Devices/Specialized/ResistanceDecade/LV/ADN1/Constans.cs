/*
 * Shared constants: an ACK byte value of 0x06 and a serial number address of 0.
 */
namespace Telbetor.Devices.Specialized.ResistanceDecade.LV.ADN1
{
	 internal static class Constans
	{
        public const int SIGNAL_ACK = 0x06;
		public const int SerialNumberAddress = 0x00;
    }
}
