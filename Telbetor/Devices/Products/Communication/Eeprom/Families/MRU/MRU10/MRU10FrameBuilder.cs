/*
 * Declares the MRU-10 frame builder, which inherits all frame creation from MRUFrameBuilder
 * unchanged.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU.MRU10
{
    public class MRU10FrameBuilder : MRUFrameBuilder
    {
        public MRU10FrameBuilder()
        {

        }
    }
}
