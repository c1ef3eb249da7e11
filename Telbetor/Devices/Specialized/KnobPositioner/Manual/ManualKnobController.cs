/*
 * Provides the knob positioner functionality with no hardware. A switch request shows the supplied
 * image and text and waits for the operator to confirm, while every angle and range setting is
 * accepted and discarded.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Properties;
using Telbetor.Devices.Specialized.Properties;
using Telbetor.Enums;
using Telbetor.SF;
using System;
using System.Drawing;

namespace Telbetor.Devices.Specialized.KnobPositioner.Manual
{
    [ComponentDataStoragePlace("Manual")]
    [ComponentDescription("CID_ManualKnobController")]
    [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AlwaysOpen)]
    public class ManualKnobController : NoneDeviceController, IKnobPositionerFunctionality
    {
        public ManualKnobController()
        {
            ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        }
        #region Implementation of IKnobPositionerFunctionality

        /// <summary>
        /// Always reports true, and assignments are ignored.
        /// </summary>
        public bool SetAngles { get => true; set { } }

        public void ResetAngle() { }

        /// <summary>
        /// The angle is not used; only the picture and text guide the operator. Any answer other
        /// than OK becomes OperationCanceledException, which stops the caller's sequence.
        /// </summary>
        public void SwitchKnobPosition(float angle, string knobInfoText, Image knobInfoImage)
        {
            SchemaDisplay.DisplaySchema(knobInfoImage);
            if (InfoBox.ShowInfo(knobInfoText, MessageBoxButtonsCross.OK, SystemIconsCross.Warning, true) != DialogResultCross.OK)
                throw new OperationCanceledException();

        }

        /// <summary>
        /// Same flow as the float overload; knobPosition is not used.
        /// </summary>
        public void SwitchKnobPosition(int knobPosition, string knobInfoText, Image knobInfoImage)
        {
            SchemaDisplay.DisplaySchema(knobInfoImage);
            if (InfoBox.ShowInfo(knobInfoText, MessageBoxButtonsCross.OK, SystemIconsCross.Warning, true) != DialogResultCross.OK)
                throw new OperationCanceledException();
        }

        public void SetMaximalAngles(float minAngle, float maxAngle) { }

        public void SetKnobRangeAndOffset(float knobAngleOffset, int minimalPosition, int maximalPosition)
        {

        }
        #endregion
        #region Overrides of BaseDialogInteractive

        /// <summary>
        /// There are no settings to validate, so applying always succeeds.
        /// </summary>
        public override bool ApplySettings()
        {
            return true;
        }
        #endregion
    }
}
