/*
 * Bounds for knob angle (±360) and knob position (±12). Note that 12 positions × 30 equals the 360
 * limit.
 */
namespace Telbetor.Devices.Products.Housing.L2
{
    public static class KnobRange
    {
        public const float KnobAngleOffset = 30f;
        public const float MinimalAngle = -360f;
        public const float MaximalAngle = 360f;
        public const int MinimalKnobPosition = -12;
        public const int MaximalKnobPosition = 12;
    }
}
