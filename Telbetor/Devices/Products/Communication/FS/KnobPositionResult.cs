/*
 * Wraps a knob position fixed at construction. The private setter keeps it read-only outside the
 * class.
 */
namespace Telbetor.Devices.Products.Communication.FS
{
    public class KnobPositionResult
    {
        public KnobPositionResult(KnobPositionsEnum position)
        {
            Position = position;
        }

        public KnobPositionsEnum Position { get; private set; }
    }
}
