/*
 * Declares turning a knob to an angle or to a numbered position, each shown with a text and an
 * image. It also declares resetting the angle and setting the angle limits, the position range and
 * the offset.
 */
using System.Drawing;

namespace Telbetor.Devices.Specialized.KnobPositioner
{
    public interface IKnobPositionerFunctionality
    {
        void ResetAngle();
        void SwitchKnobPosition(float angle, string knobInfoText, Image knobInfoImage);
        void SwitchKnobPosition(int knobPosition, string knobInfoText, Image knobInfoImage);
        void SetMaximalAngles(float minAngle, float maxAngle);
        void SetKnobRangeAndOffset(float knobAngleOffset, int minimalPosition, int maximalPosition);
    }
}
