/*
 * Runs a step-by-step product checking session and supplies the helpers its steps call. It prompts
 * the operator for measured values while a wiring image is shown, logs checked parameters against
 * their limits in green or red, waits with a progress display, and asks the operator to confirm
 * requirements. It also maps a calibrator to its type, narrows device controllers to the
 * workstation's patterns, and looks up pattern parameters for the devices in use.
 * CreateAccessiblePatterns calls the pattern and CMC loaders before it reads WorkstationPatterns,
 * the same list GetWorkstationPatternParameter searches. CurrentRequirement and
 * PreviousRequirement are shared state that only ShowRequirementType moves forward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Data.Common;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using System.Threading;

using Telbetor.ComponentModel;
using Telbetor.Data;
using Telbetor.Devices;
using Telbetor.Devices.Measurements;
using Telbetor.Devices.Measurments.Enums;
using Telbetor.Devices.Specialized;
using Telbetor.Devices.Specialized.Calibrator;
using Telbetor.Devices.Specialized.Calibrator.Calmet;
using Telbetor.Devices.Specialized.Calibrator.CalmetC300;
using Telbetor.Devices.Specialized.Calibrator.Fluke5502A;
using Telbetor.Devices.Specialized.Calibrator.Fluke5520A;
using Telbetor.Enums;
using Telbetor.Security;
using Telbetor.SF.Specialized;
using Telbetor.SF.Properties;
using Telbetor.SF.Workstation;
using Telbetor.UI;
using Telbetor.Utilities;

using System.Drawing;
using Telbetor.Devices.Measurements.Enums;
using Telbetor.SF.UI.Controls;
using Telbetor.SF.CommonPrototypes;

namespace Telbetor.CommonPrototypes
{
   public partial class CommonSession<TCheckingSessionSettings> : StepProcessSession<StepProcessSessionInfo, TCheckingSessionSettings, CommonSessionInputParametersSet>
      where TCheckingSessionSettings : ProductSessionSettings, new()
   {
      /// <summary>
      /// Uses an "as" cast, so this is null when there is no current step or the current step is
      /// not a CommonStep; callers must check before use.
      /// </summary>
      public virtual CommonStep CurrentCheckingStep
      {
         get { return CurrentStep as CommonStep; }
      }

      /// <summary>
      /// The image that every GetDeviceDecimalMeasurement overload puts back on the schema display
      /// after its prompt closes.
      /// </summary>
      public override Image InitialImage
      {
         get { return base.InitialImage; }
      }

      public override SessionTypes SessionType
      {
         get;
      }

      public virtual string SerialNumberPrefixSqlName
      {
         get { return "SerialNumberPrefix"; }
      }

      /// <summary>
      /// Numbers each step by its position in the completed list. IndexOf returns the first element
      /// equal to the step, so a step that appears twice gets the index of its first occurrence.
      /// Setting a property on each element is allowed inside the foreach because the list itself
      /// is not changed.
      /// </summary>
      public override StepProcessSessionInfo CompleteSessionInfo()
      {
         var result = base.CompleteSessionInfo();
         foreach (var step in result.StepsInfo)
         {
            step.StepIndex = result.StepsInfo.IndexOf(step);
         }

         return result;
      }

      /// <summary>
      /// Builds a block of "label : value" lines for the set name, id, modification time and user,
      /// then a blank line and the free-text comment. The id and time use their current-culture
      /// ToString.
      /// </summary>
      public override string CreateSessionInputParametersDescription(CommonSessionInputParametersSet parameters)
      {
         var stringBuilder = new StringBuilder();

         stringBuilder.AppendLine(Resources.C_SetName + " : " + parameters.SetName);
         stringBuilder.AppendLine(Resources.C_SetId + " : " + parameters.SetId.ToString());
         stringBuilder.AppendLine(Resources.C_Modified + " : " + parameters.ModificationTime.ToString());
         stringBuilder.AppendLine(Resources.C_User + " : " + parameters.User);

         stringBuilder.AppendLine();
         stringBuilder.AppendLine(parameters.Comment);

         return stringBuilder.ToString();
      }

      /// <summary>
      /// Prompts for one measured value with a time limit. When an image is given, it replaces the
      /// schema for the duration of the prompt and InitialImage is restored afterwards. With no
      /// image, the schema is left as it is. The expected value, formatted with a metric prefix, is
      /// the argument of string.Format. Because valueName and units are joined into the format
      /// string itself, a brace in either one is read as a format item.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(ValidateDecimal validationRule, 
         string valueName, Image image, string invalidDataText, string units, double expectedValue, uint leftTime)
      {
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }
         var result = StepProcessSessionUserInterface.GetDouble(validationRule, true, string.Format(Resources.M_PleaseSpecifyDeviceMeasurementExpectedValue + Environment.NewLine + valueName + " [" + units + "]", new UnitsPrefixMetric(expectedValue).TextValue(units)), invalidDataText, leftTime);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }

         return result;
      }

      /// <summary>
      /// Same as the timed overload but with no time limit. Here the brackets after valueName hold
      /// the expected value already formatted with a metric prefix and unit, and not the bare unit.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(ValidateDecimal validationRule, string valueName, Image image, string invalidDataText, string units, double expectedValue)
      {
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }
         var message = string.Format(Resources.M_PleaseSpecifyDeviceMeasurementExpectedValue + Environment.NewLine + valueName + " [" + new UnitsPrefixMetric(expectedValue).TextValue(units) + "]", new UnitsPrefixMetric(expectedValue).TextValue(units));

         var result = StepProcessSessionUserInterface.GetDouble(validationRule, true, message, invalidDataText);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }

         return result;
      }

      /// <summary>
      /// Lets the caller put its own text above the standard prompt. A non-null message is followed
      /// by a new line, so even an empty string adds a blank first line, while null adds nothing.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(
         ValidateDecimal validationRule, 
         string valueName,
         string message,
         Image image,
         string invalidDataText,
         string units,
         double expectedValue)
      {
         var defaultMessage = string.Empty;
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }

         if (message != null)
            defaultMessage = message + Environment.NewLine;

         var result = StepProcessSessionUserInterface.GetDouble(validationRule, true, string.Format(defaultMessage + Resources.M_PleaseSpecifyDeviceMeasurementExpectedValue + Environment.NewLine + valueName + " [" + units + "]", new UnitsPrefixMetric(expectedValue).TextValue(units)), invalidDataText);

         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }
         return result;
      }

      /// <summary>
      /// useAutoPrefixSiFormating selects how the expected value appears in the prompt. True
      /// formats it through UnitsPrefixMetric. False uses the plain current-culture ToString with
      /// the unit appended and no space, e.g. 0.5 and "V" give "0.5V". The text is built before the
      /// schema image is swapped.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(ValidateDecimal validationRule, string valueName, Image image, string invalidDataText, string units, double expectedValue, bool useAutoPrefixSiFormating, uint leftTime)
      {
         var message = string.Format(Resources.M_PleaseSpecifyDeviceMeasurementExpectedValue + Environment.NewLine + valueName + " [" + units + "]", useAutoPrefixSiFormating ? new UnitsPrefixMetric(expectedValue).TextValue(units) : expectedValue.ToString() + units);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }

         var result = StepProcessSessionUserInterface.GetDouble(validationRule, true, message, invalidDataText, leftTime);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }

         return result;
      }

      /// <summary>
      /// Untimed form of the previous overload: the same message building and image swap and
      /// restore, without the time limit.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(ValidateDecimal validationRule, string valueName, Image image, string invalidDataText, string units, double expectedValue, bool useAutoPrefixSiFormating)
      {
         var message = string.Format(Resources.M_PleaseSpecifyDeviceMeasurementExpectedValue + Environment.NewLine + valueName + " [" + units + "]", useAutoPrefixSiFormating ? new UnitsPrefixMetric(expectedValue).TextValue(units) : expectedValue.ToString() + units);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }

         var result = StepProcessSessionUserInterface.GetDouble(validationRule, true, message, invalidDataText);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }

         return result;
      }

      /// <summary>
      /// Asks for several values in one dialog and uses the generic measurement prompt text.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(IncomparablePair<string, ValidateDecimal>[] entries, Image image, string invalidDataText)
      {
         return GetDeviceDecimalMeasurement(entries, Resources.M_PleaseSpecifyDeviceMeasurement, image, invalidDataText);
      }

      /// <summary>
      /// Each entry pairs a label with its own validation rule, and all of them go to one
      /// GetDoubles dialog. The schema image is swapped and restored as in the single-value
      /// overloads.
      /// </summary>
      public InputBoxResult GetDeviceDecimalMeasurement(IncomparablePair<string, ValidateDecimal>[] entries, string message, Image image, string invalidDataText)
      {
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(image);
         }
         var result = StepProcessSessionUserInterface.GetDoubles(entries, true, message, invalidDataText);
         if (image != null)
         {
            StepProcessSessionUserInterface.DisplaySchema(InitialImage);
         }

         return result;
      }

      public void LogShowValue(string name, double measureValue, string unit)
      {
         LogShowValue(name, measureValue, unit, false);
      }

      /// <summary>
      /// Writes the name with a colon in green, then the value in blue. An empty or null name skips
      /// the label and logs only the value.
      /// </summary>
      public void LogShowValue(string name, double measureValue, string unit, bool bold)
      {
         if (!String.IsNullOrEmpty(name))
         {
            StepProcessSessionUserInterface.Log(name + ":", Color.Green, false, bold);
         }

         StepProcessSessionUserInterface.Log(string.Format(System.Globalization.CultureInfo.CurrentCulture, " {0:E} ", UnitsConverter.CreateCompleteValueFormat(measureValue, false, unit)), Color.Blue, true, bold);
      }

      /// <summary>
      /// Blocks the calling step while a progress dialog runs the wait in the background. A timeout
      /// of zero or less returns at once and shows no dialog.
      /// </summary>
      public void WaitInBackground(int milisecondTimeOut, bool reportRemainingTime = false)
      {
         if (milisecondTimeOut <= 0)
         {
            return;
         }
         if (reportRemainingTime)
         {
            // The messenger carries the remaining-time text to the dialog while the worker runs.
            var messenger = new BackgroundProcedureMessenger();
            StepProcessSessionUserInterface.RunWithProgress((BackgroundWorker worker) =>
            {
               // Progress is worked out from the wall clock, and start is refreshed with
               // DateTime.Now on each pass, so the loop ends once the clock reaches end. Remaining
               // seconds are shown with integer division, e.g. 1999 ms shows as 1.
               DateTime start = DateTime.Now;
               var end = start.AddMilliseconds(milisecondTimeOut);
               int remainingMs = 0;
               int progress = 0;
               while (start < end)
               {
                  if ((start - end).TotalMilliseconds > 250)
                     Thread.Sleep(250);
                  else
                     Thread.Sleep(100);

                  remainingMs = (int)(end - start).TotalMilliseconds;
                  progress = ((milisecondTimeOut - remainingMs) * 100) / milisecondTimeOut;
                  worker.ReportProgress(progress);
                  messenger.SetMessage(Resources.M_Remaining + " : " + (remainingMs / 1000).ToString());
                  start = DateTime.Now;
               }
               worker.ReportProgress(100);
               return null;
            }, messenger);
            return;
         }
         // Without time reporting, the wait advances in fixed 100 ms slices with a shorter final
         // slice. For example, 250 ms reports 40, then 80, then sleeps the last 50 ms and reports
         // 100.
         int actualTimems = 0;
         StepProcessSessionUserInterface.RunWithProgress((BackgroundWorker worker) =>
         {
            while (milisecondTimeOut - actualTimems > 0)
            {
               if (milisecondTimeOut - actualTimems > 100)
               {
                  actualTimems += 100;
                  worker.ReportProgress((100 * actualTimems) / milisecondTimeOut);
                  Thread.Sleep(100);
               }
               else
               {
                  var remainingTimems = milisecondTimeOut - actualTimems;
                  actualTimems += remainingTimems;
                  worker.ReportProgress((100 * actualTimems) / milisecondTimeOut);
                  Thread.Sleep(remainingTimems);
               }
            }
            worker.ReportProgress(100);
            return null;
         }, Resources.M_WaitForStabilisation);

      }

      /// <summary>
      /// Shows the requirement dialog unless the same non-empty instance is already current.
      /// Reference equality is used, so an equal but different object is shown again. Only an OK
      /// answer moves CurrentRequirement into PreviousRequirement and makes the new one current.
      /// Any other answer returns false and leaves both unchanged. A repeated requirement returns
      /// true without a dialog.
      /// </summary>
      public bool ShowRequirementType(Requirement requirement, bool force)
      {
         bool showRequirementResult = false;

         if (requirement == null || requirement.IsEmpty() || CurrentRequirement == null || CurrentRequirement.IsEmpty() || !(Object.ReferenceEquals(CurrentRequirement, requirement)))
         {
            showRequirementResult = (StepProcessSessionUserInterface.ShowRequirement(requirement, force) == DialogResultCross.OK);

            if (showRequirementResult)
            {
               // Both branches amount to copying the current requirement, which is null when there
               // was none.
               if (CurrentRequirement != null)
                  PreviousRequirement = CurrentRequirement;
               else
                  PreviousRequirement = null;

               CurrentRequirement = requirement;
            }
         }
         else
            showRequirementResult = true;

         return showRequirementResult;
      }

      /// <summary>
      /// Logs one checked parameter as its header followed by a line whose shape depends on the
      /// role, coloured green on pass and red on fail. All numbers are formatted with the
      /// parameter's own resolution and an automatic metric prefix.
      /// </summary>
      public void LogCheckedParameter(CommonCheckedParameter parameter, string unit)
      {
         var color = parameter.Result ? Color.Green : Color.Red;
         var result = parameter.Result ? Resources.C_OK : Properties.Resources.C_Error;
         StepProcessSessionUserInterface.Log(parameter.ParameterHeader + " : ", false);

         var measuredValue =

            new UnitsPrefixMetric(parameter.NumericValue).TextValueWithResolution(parameter.Resolution, unit);

         if (parameter.Role == InputParameterRole.NumericConstantWithDeviation ||
             parameter.Role == InputParameterRole.NumericConstantWithMinMax)
         {
            // The strict limit is preferred, and the intrinsic limit is used only when the strict
            // one is NaN. The output reads like "(min <= value <= max) : OK".
            var strictMinimum = new UnitsPrefixMetric(double.IsNaN(parameter.StrictMinNumericValue)
                  ? parameter.IntrinsicMinNumericValue
                  : parameter.StrictMinNumericValue).TextValueWithResolution(parameter.Resolution, unit) + " <= ";

            var strictMaximum = " <=" + new UnitsPrefixMetric(double.IsNaN(parameter.StrictMaxNumericValue)
                  ? parameter.IntrinsicMaxNumericValue
                  : parameter.StrictMaxNumericValue).TextValueWithResolution(parameter.Resolution, unit);

            // A NaN uncertainty means none was calculated, so the Sigma part is left out.
            if (double.IsNaN(parameter.UncertaintyValue))
            {
               StepProcessSessionUserInterface.Log(
                     string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                     strictMinimum, measuredValue, strictMaximum, result), color, true);
            }
            else
            {
               var sigmaValue = " Sigma = " +
                  new UnitsPrefixMetric(parameter.UncertaintyValue).TextValueWithResolution(parameter.Resolution, unit);

               StepProcessSessionUserInterface.Log(
                     string.Format(CultureInfo.InvariantCulture, "({0}{1}{2});{3} : {4}",
                     strictMinimum, measuredValue, strictMaximum, sigmaValue, result), color, true);
            }
         }
         else if (parameter.Role == InputParameterRole.NumericConstant)
         {
            var expectedValue = new UnitsPrefixMetric(parameter.ExpectedNumericValue).TextValue(unit);
            // The comparison is exact. A passing value that differs from the expected one is
            // logged alone, while a failing value, or one that equals the expected value exactly,
            // is shown as "value = expected".
            if (parameter.Result && parameter.ExpectedNumericValue != parameter.NumericValue)
            {
               StepProcessSessionUserInterface.Log(string.Format(CultureInfo.InvariantCulture, "({0}) : {1}", measuredValue, result), color, true);
            }
            else
            {
               StepProcessSessionUserInterface.Log(
                      string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                      measuredValue, " = ", expectedValue, result), color, true);
            }
         }
         else if (parameter.Role == InputParameterRole.TextConstant)
         {
            StepProcessSessionUserInterface.Log(
                   string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                   parameter.TextValue, " = ", parameter.ExpectedTextValue, result), color, true);
         }
         else
         {
            // Roles that have no limits or expected value get only the OK or error text.
            StepProcessSessionUserInterface.Log(result, color, true);
         }

         // AdditionalResultInfo is read through Length, so it must be non-null. When it is
         // non-empty, it is logged in brackets in the result colour.
         if (parameter.AdditionalResultInfo.Length > 0)
         {
            StepProcessSessionUserInterface.Log(string.Format(CultureInfo.InvariantCulture, "({0})",
                   parameter.AdditionalResultInfo),
                   parameter.Result ? Color.Green : Color.Red, true);
         }
      }

      /// <summary>
      /// Variant that formats values with a fixed exponent and resolution through UnitsConverter.
      /// It can also append a reference value and an ILAC figure. ilac defaults to -1, which leaves
      /// the ILAC text out, and any value of 0 or more is printed.
      /// </summary>
      public void LogCheckedParameter(CommonCheckedParameter parameter, double exponent, double resolution, bool forceRoundingUp, string unit, int ilac = -1)
      {
         var color = parameter.Result ? Color.Green : Color.Red;
         var result = parameter.Result ? Resources.C_OK : Properties.Resources.C_Error;
         StepProcessSessionUserInterface.Log(parameter.ParameterHeader + " : ", false);

         // NaN and the two double extremes are treated as failed readings. An error line is logged
         // and the method returns, so no limits, result or additional info are written.
         if (double.IsNaN(parameter.NumericValue) || (double.MaxValue == parameter.NumericValue) || (double.MinValue == parameter.NumericValue))
         {
            StepProcessSessionUserInterface.Log(Telbetor.SF.Properties.Resources.M_IncorrectMeasurmentValueInfinity, Color.Red, true, true);
            return;
         }

         var measuredValue = UnitsConverter.CreateCompleteValueFormat(parameter.NumericValue, exponent, resolution, forceRoundingUp, unit);

         if (parameter.Role == InputParameterRole.NumericConstantWithDeviation ||
             parameter.Role == InputParameterRole.NumericConstantWithMinMax)
         {
            // The limits are always formatted with rounding up set to true, whatever
            // forceRoundingUp says, which applies only to the measured value.
            var strictMinimum = UnitsConverter.CreateCompleteValueFormat(double.IsNaN(parameter.StrictMinNumericValue)
                  ? parameter.IntrinsicMinNumericValue
                  : parameter.StrictMinNumericValue, exponent, resolution, true, unit) + " <= ";

            var strictMaximum = " <=" + UnitsConverter.CreateCompleteValueFormat(double.IsNaN(parameter.StrictMaxNumericValue)
                  ? parameter.IntrinsicMaxNumericValue
                  : parameter.StrictMaxNumericValue, exponent, resolution, true, unit);

            // The reference and sigma values use one tenth of the resolution, so they show one
            // more decimal, e.g. resolution 0.01 becomes 0.001.
            var referenceValue = " Ref = " + UnitsConverter.CreateCompleteValueFormat(parameter.ExpectedNumericValue, exponent, resolution * 0.1, true, unit);

            if (double.IsNaN(parameter.UncertaintyValue))
            {
               StepProcessSessionUserInterface.Log(
                     string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}); {3} : {4}", strictMinimum, measuredValue, strictMaximum, referenceValue, result), color, true);
            }
            else
            {
               var sigmaValue = " Sigma = " + UnitsConverter.CreateCompleteValueFormat(parameter.UncertaintyValue, exponent, resolution * 0.1, true, unit);

               StepProcessSessionUserInterface.Log(
                     string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}); {3}; {4} : {5} {6} ", strictMinimum, measuredValue, strictMaximum, referenceValue, sigmaValue, result, ilac > -1 ? ", ILAC : " + ilac.ToString() : string.Empty), color, true);
            }
         }
         else if (parameter.Role == InputParameterRole.NumericConstant)
         {
            // This branch formats the expected value with an automatic metric prefix, not with the
            // exponent and resolution used for the measured value.
            var expectedValue = new UnitsPrefixMetric(parameter.ExpectedNumericValue).TextValue(unit);
            if (parameter.Result && parameter.ExpectedNumericValue != parameter.NumericValue)
            {
               StepProcessSessionUserInterface.Log(string.Format(CultureInfo.InvariantCulture, "({0}) : {1}", measuredValue, result), color, true);
            }
            else
            {
               StepProcessSessionUserInterface.Log(
                      string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                      measuredValue, " = ", expectedValue, result), color, true);
            }
         }
         else if (parameter.Role == InputParameterRole.TextConstant)
         {
            StepProcessSessionUserInterface.Log(
                   string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                   parameter.TextValue, " = ", parameter.ExpectedTextValue, result), color, true);
         }
         else
         {
            StepProcessSessionUserInterface.Log(result, color, true);
         }

         if (parameter.AdditionalResultInfo.Length > 0)
         {
            StepProcessSessionUserInterface.Log(string.Format(CultureInfo.InvariantCulture, "({0})",
                   parameter.AdditionalResultInfo),
                   parameter.Result ? Color.Green : Color.Red, true);
         }
      }

      /// <summary>
      /// Variant that formats every value with the same caller-chosen prefix, so the limits and the
      /// reading line up in one unit. Uncertainty is not shown in this form.
      /// </summary>
      public void LogCheckedParameter(CommonCheckedParameter parameter, string unit, UnitPrefixEnum unitPrefix)
      {
         var color = parameter.Result ? Color.Green : Color.Red;
         var result = parameter.Result ? Resources.C_OK : Properties.Resources.C_Error;
         StepProcessSessionUserInterface.Log(parameter.ParameterHeader + " : ", false);

         var measuredValue = new UnitsPrefixMetric(unitPrefix,
                                              parameter.NumericValue).TextValue(unit);

         if (parameter.Role == InputParameterRole.NumericConstantWithDeviation ||
             parameter.Role == InputParameterRole.NumericConstantWithMinMax)
         {
            var strictMinimum = new UnitsPrefixMetric(unitPrefix,
                  double.IsNaN(parameter.StrictMinNumericValue)
                  ? parameter.IntrinsicMinNumericValue
                  : parameter.StrictMinNumericValue).TextValue(unit) + " <= ";

            var strictMaximum = " <=" + new UnitsPrefixMetric(unitPrefix,
                  double.IsNaN(parameter.StrictMaxNumericValue)
                  ? parameter.IntrinsicMaxNumericValue
                  : parameter.StrictMaxNumericValue).TextValue(unit);

            StepProcessSessionUserInterface.Log(
                  string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                  strictMinimum, measuredValue, strictMaximum, result), color, true);
         }
         else if (parameter.Role == InputParameterRole.NumericConstant)
         {
            var expectedValue = new UnitsPrefixMetric(unitPrefix,
                                           parameter.ExpectedNumericValue).TextValue(unit);
            if ((parameter.Result) && (parameter.ExpectedNumericValue != parameter.NumericValue))
            {
               StepProcessSessionUserInterface.Log(
                     string.Format(CultureInfo.InvariantCulture, "({0}) : {1}",
                     measuredValue, result), color, true);
            }
            else
            {
               StepProcessSessionUserInterface.Log(
                      string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                      measuredValue, " = ", expectedValue, result), color, true);
            }
         }
         else if (parameter.Role == InputParameterRole.TextConstant)
         {
            StepProcessSessionUserInterface.Log(
                   string.Format(CultureInfo.InvariantCulture, "({0}{1}{2}) : {3}",
                   parameter.TextValue, " = ", parameter.ExpectedTextValue, result), color, true);
         }
         else
         {
            StepProcessSessionUserInterface.Log(result, color, true);
         }

         if (parameter.AdditionalResultInfo.Length > 0)
         {
            StepProcessSessionUserInterface.Log(string.Format(CultureInfo.InvariantCulture, "({0})",
                   parameter.AdditionalResultInfo), parameter.Result ? Color.Green : Color.Red, true);
         }
      }

      /// <summary>
      /// Overridden with an empty body, so this session writes nothing at its start.
      /// </summary>
      public override void LogSessionBeginningInfo()
      {
      }

      /// <summary>
      /// Turns each checking variant into a name and default-selected flag, keeping the order and
      /// any duplicate names.
      /// </summary>
      public override System.Collections.Generic.List<KeyValuePair<string, bool>> CreateVariantsListFromParameters(CommonSessionInputParametersSet parameters)
      {
         return parameters.CheckingVariants.Select(x => new KeyValuePair<string, bool>(x.VariantName, x.DefaultVariant)).ToList();
      }

      #region Calibrator

      /// <summary>
      /// Maps the calibrator's realizer to a CalibratorTypes value. The checks run in order, and
      /// "is" also matches derived controller types, so the first matching check wins. Both manual
      /// controller settings map to Manual. A realizer outside these checks throws
      /// ArgumentOutOfRangeException.
      /// </summary>
      public CalibratorTypes GetCalibratorType(CalibratorDevice calibrator)
      {
         if (calibrator.Realizer is ManualDeviceController<ManualControllerSettings> ||
            calibrator.Realizer is ManualDeviceController<ManualSimpleControllerSettings>)
         {
            return CalibratorTypes.Manual;
         }

         if (calibrator.Realizer is CalmetSerialController)
         {
            return CalibratorTypes.CalmetC101;
         }

         if (calibrator.Realizer is Fluke5502ASerialController)
         {
            return CalibratorTypes.Fluke5502A;
         }

         if (calibrator.Realizer is Fluke5520ASerialController)
         {
            return CalibratorTypes.Fluke5502A;
         }

         if (calibrator.Realizer is CalmetC300SerialController)
         {
            return CalibratorTypes.CalmetC300;
         }

         throw new ArgumentOutOfRangeException(Resources.E_CalibratorTypeNotImplemented);
      }

      #endregion

      /// <summary>
      /// Creates device collection basing on accessible devices. After that additional patterns works instead of patterns defined on devices level
      /// </summary>
      /// <param name="deviceCollection">Device collection</param>
      /// <returns>Updated device collection</returns>
      public virtual Collection<ControlledDevice> CreateAccessiblePatterns(Collection<ControlledDevice> deviceCollection)
      {
         // Both loaders run before the loop reads WorkstationPatterns.
         LoadWorkstationPatternsParameters();

         LoadCMCParameters();

         // An exception leaves the loop, and the collection is returned as far as it was filtered.
         try
         {
            foreach (var device in deviceCollection)
            {
               // The controllers are copied so that entries can be removed from
               // device.AccessibleControllers while this copy is being enumerated.
               var accessibleControllers = new List<Type>();
               accessibleControllers.AddRange(device.AccessibleControllers.ToArray());
               var identification = device as IDeviceTypeIdentification;
               // Only devices that report a type id are filtered. If the workstation has no
               // pattern at all for a type, all of its controllers are kept. Once any pattern
               // exists for the type, controllers whose component name has no pattern for it are
               // removed. The same collection instance is changed and returned.
               if (identification != null)
               {
                  var deviceType = identification.DeviceTypeId();
                  if (WorkstationPatterns.Where(x => (x.DeviceTypeId == (UInt32)deviceType)).Count() > 0)
                  {
                     foreach (var accessibleDevice in accessibleControllers)
                     {
                        var name = ComponentDescriptionAttribute.GetComponentName(accessibleDevice);
                        if (WorkstationPatterns.Where(x =>
                           (x.DeviceTypeId == (UInt32)deviceType) && (x.DeviceName.Equals(name))).FirstOrDefault() == null)
                        {
                           device.AccessibleControllers.Remove(accessibleDevice);
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            ex.Message.ToString();
         }
         return deviceCollection;
      }

      public virtual WorkstationPatternParameter GetWorkstationPatternParameter(ControlledDevice device, string parameterName)
      {
         return GetWorkstationPatternParameter(device, string.Empty, parameterName);
      }

      /// <summary>
      /// Finds a named parameter of the workstation pattern that matches the device's type, its
      /// active controller name and a serial number. Any exception, such as a device that does not
      /// implement IDeviceTypeIdentification, gives null.
      /// </summary>
      public virtual WorkstationPatternParameter GetWorkstationPatternParameter(ControlledDevice device, string deviceSerialNumber, string parameterName)
      {
         WorkstationPatternParameter result = null;
         try
         {
            var deviceType = (device as IDeviceTypeIdentification).DeviceTypeId();
            var controllerType = device.Controller.GetType();
            var controllerName = device.GetControllerName(controllerType);
            DeviceDiscoveryResult usedDevice = null;
            // Used devices are matched on type and a case-insensitive controller name, and also on
            // the exact serial number when one is given. The first match wins.
            if (string.IsNullOrEmpty(deviceSerialNumber))
            {
               usedDevice = SessionInfo.UsedDevices.Where(x => (x.DeviceTypeId == (uint)deviceType) && (x.DeviceName.ToUpper().Equals(controllerName.ToUpper()))).FirstOrDefault();
            }
            else
            {
               usedDevice = SessionInfo.UsedDevices.Where(x => (x.DeviceTypeId == (uint)deviceType) && (x.DeviceName.ToUpper().Equals(controllerName.ToUpper())) && (x.SerialNumber.Equals(deviceSerialNumber))).FirstOrDefault();
            }
            // With no matching used device, the serial stays empty, so only a pattern stored with
            // an empty serial can match.
            var serialNumber = string.Empty;
            if (usedDevice != null)
            {
               serialNumber = usedDevice.SerialNumber;
            }
            // Unlike the used-device lookup, the pattern lookup compares the controller name with
            // case-sensitive Equals.
            var pattern = WorkstationPatterns.Where(x =>
                  (x.DeviceTypeId == (UInt32)deviceType) && (x.SerialNumber == serialNumber) && (x.DeviceName.Equals(controllerName))).FirstOrDefault();
            if (pattern != null)
            {
               // A found pattern without the parameter returns null and logs nothing. Only a
               // missing pattern is logged, in red.
               result = pattern.PatternParameters.Where(x => x.ParameterName.Equals(parameterName)).FirstOrDefault();
               if (result != null)
               {
                  UserInterface.Log(string.Format(Resources.M_ShowPattern, controllerName + "," + serialNumber, parameterName, result.ToString()), true);
               }
            }
            else
            {
               StepProcessSessionUserInterface.Log(string.Format(Resources.M_PatternNotFound, controllerName, serialNumber), Color.Red, true);
            }
         }
         catch
         {
            result = null;
         }
         return result;

      }

      /// <summary>
      /// The two-argument call resolves to this overload rather than the one with an optional
      /// frequency, because C# prefers a candidate that needs no default argument. Both pass NaN
      /// for what they omit.
      /// </summary>
      public double CMCUncertainty(double measurmentValue, MeasurementFunction measurementFunction)
      {
         return CMCUncertainty(measurmentValue, measurementFunction, double.NaN, double.NaN);
      }

      public double CMCUncertainty(double measurmentValue, MeasurementFunction measurementFunction, double frequency = double.NaN)
      {
         return CMCUncertainty(measurmentValue, measurementFunction, frequency, double.NaN);
      }

      /// <summary>
      /// NaN passes through unchanged. A resolution below 1 rounds to as many decimals as the
      /// resolution has, e.g. 1.23456 with 0.01 gives 1.23, and 0.5 gives one decimal. A resolution
      /// of 1 or more rounds to a multiple of it, e.g. 1234 with 5 gives 246.8, then 247, then
      /// 1235. decimal.Round uses banker's rounding at midpoints, and a value outside the decimal
      /// range makes the cast throw OverflowException.
      /// </summary>
      public double RoundToResolution(double value, double resolution)
      {
         if (double.IsNaN(value)) return value;

         if (resolution < 1)
         {
            return (double)decimal.Round((decimal)value, GetDecimalCount(resolution));
         }
         else
         {
            return (double)decimal.Round((decimal)(value / resolution), 0) * resolution;
         }
      }

      /// <summary>
      /// Formats the number with up to 15 decimals in the current culture and changes "." to ",",
      /// so either separator splits the same way. "0.005" splits into "0" and "005" and gives 3.
      /// Zero, or a whole number with no decimal part, gives 0.
      /// </summary>
      private int GetDecimalCount(double number)
      {
         if (number == 0) return 0;
         string[] s = number.ToString("0.###############").TrimEnd('0').Replace('.', ',').Split(',');
         if (s.Length != 2) return 0;
         return s[1].Length;
      }

      /// <summary>
      /// Logs both uncertainty components, SigmaWw and SigmaWx, on separate lines, each tagged with
      /// the device name.
      /// </summary>
      public void ShowUncertanityValues(string deviceName, UncertaintyOfMeasurementResult uncertaintyOfMeasurementResult)
      {
         StepProcessSessionUserInterface.Log("[" + deviceName + "] - SigmaWw : " + uncertaintyOfMeasurementResult.SigmaWw);
         StepProcessSessionUserInterface.Log("[" + deviceName + "] - SigmaWx : " + uncertaintyOfMeasurementResult.SigmaWx);
      }

      /// <summary>
      /// Logs one named value with its default ToString.
      /// </summary>
      public void ShowUncertanityValues(string name, double value)
      {
         StepProcessSessionUserInterface.Log("[" + name + "] : " + value);
      }
   }
}
