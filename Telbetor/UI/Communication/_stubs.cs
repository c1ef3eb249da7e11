/*
 * Builds a report text with bold HTML tags from static session fields, and defines the parameter
 * types that carry calibration and check limits, measured values and pass/fail results.
 * PrepareErrorReport reads SessionInformation each time its property is read, so the report shows
 * whatever values are set at that moment. The input parameter types (CalibrationInputParameter,
 * CommonInputParameter) hold configured limits and a role. Their factory methods turn them into
 * output or checked parameters, whose role selects how Validate computes Result.
 * CommonCollection<T> replaces an item that has the same ParameterName in place instead of
 * appending a second one.
 */
namespace Telbetor.UI.Communication
{
    /// <summary>
    /// Keeps no state of its own; every value in the report comes from SessionInformation.
    /// </summary>
    public static class PrepareErrorReport
    {
        /// <summary>
        /// Builds a new report on every read, with one labelled line per session field. Each value
        /// is wrapped in &lt;b&gt; tags, or shown as &lt;b&gt;Unknown&lt;/b&gt; when the field is
        /// null or empty. With only UserName set to op1, the first two lines read "User name:
        /// &lt;b&gt;op1&lt;/b&gt;" and "Device controller: &lt;b&gt;Unknown&lt;/b&gt;".
        /// </summary>
        public static string CompleteErrorReport
        {
            get
            {
                var complete_error_report = global::System.String.Empty;
                complete_error_report += "User name: ";
                if (!global::System.String.IsNullOrEmpty(global::Telbetor.UI.Communication.SessionInformation.UserName))
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>{(global::Telbetor.UI.Communication.SessionInformation.UserName)}</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Unknown</b>");
                }

                // Each later field starts on a new line using Environment.NewLine, so the line
                // ending follows the platform the code runs on.
                complete_error_report = complete_error_report + global::System.Environment.NewLine + "Device controller: ";
                if (!global::System.String.IsNullOrEmpty(global::Telbetor.UI.Communication.SessionInformation.DeviceName))
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>{(global::Telbetor.UI.Communication.SessionInformation.DeviceName)}</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Unknown</b>");
                }

                complete_error_report = complete_error_report + global::System.Environment.NewLine + "Device serial number: ";
                if (!global::System.String.IsNullOrEmpty(global::Telbetor.UI.Communication.SessionInformation.DeviceSerialNumber))
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>{(global::Telbetor.UI.Communication.SessionInformation.DeviceSerialNumber)}</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Unknown</b>");
                }

                complete_error_report = complete_error_report + global::System.Environment.NewLine + "Step title: ";
                if (!global::System.String.IsNullOrEmpty(global::Telbetor.UI.Communication.SessionInformation.CurrentStepTitle))
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>{(global::Telbetor.UI.Communication.SessionInformation.CurrentStepTitle)}</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Unknown</b>");
                }

                // Step title and procedure step path share one line, joined by " for the procedure
                // step: ".
                complete_error_report += " for the procedure step: ";
                if (!global::System.String.IsNullOrEmpty(global::Telbetor.UI.Communication.SessionInformation.CurrentStepPath))
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>{(global::Telbetor.UI.Communication.SessionInformation.CurrentStepPath)}</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Unknown</b>");
                }

                complete_error_report = complete_error_report + global::System.Environment.NewLine + "Step status: ";
                // Status comes from two flags: only InitialStage set gives Started, and only
                // CompleteStage set gives Completed. Both set or both clear fall through to Before
                // start.
                if (!global::Telbetor.UI.Communication.SessionInformation.CompleteStage && global::Telbetor.UI.Communication.SessionInformation.InitialStage)
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Started</b>");
                }
                else if (global::Telbetor.UI.Communication.SessionInformation.CompleteStage && !global::Telbetor.UI.Communication.SessionInformation.InitialStage)
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Completed</b>");
                }
                else
                {
                    complete_error_report += global::System.String.Format(global::System.Globalization.CultureInfo.InvariantCulture, $@"<b>Before start</b>");
                }

                // The report ends with two line breaks, which leaves a blank line after the status
                // line.
                complete_error_report = complete_error_report + global::System.Environment.NewLine + global::System.Environment.NewLine;
                return complete_error_report;
            }
        }
    }

    /// <summary>
    /// Static, process-wide session values; every setter changes what all later reports show.
    /// </summary>
    public static class SessionInformation
    {
        public static string UserName { get; set; }

        public static string CurrentStepPath { get; set; }

        public static string CurrentStepTitle { get; set; }

        public static string DeviceName { get; set; }

        public static string DeviceSerialNumber { get; set; }

        /// <summary>
        /// Together with CompleteStage, this flag encodes the step status that the report's status
        /// line maps to text.
        /// </summary>
        public static bool InitialStage { get; set; }

        public static bool CompleteStage { get; set; }

        public static Telbetor.SF.Specialized.SessionStep CurrentSessionStep { get; set; }
    }
}
namespace Telbetor.CommonPrototypes
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Telbetor.Devices;

    /// <summary>
    /// Configured calibration input: a value with inclusive min/max limits, plus a role that
    /// decides how CreateOutputParameter sets the output's Result.
    /// </summary>
    public class CalibrationInputParameter
    {
        /// <summary>
        /// Strings start empty and Role starts as None, which CreateOutputParameter rejects by
        /// throwing, so Role must be set before use. TextValue stays null and the numeric limits
        /// stay 0.
        /// </summary>
        public CalibrationInputParameter()
        {
            this.ParameterName = global::System.String.Empty;
            this.Comment = global::System.String.Empty;
            this.Role = CalibrationInputParameterRole.None;
            this.ValueType = default(global::Telbetor.Devices.DeviceParameterValueType);
        }

        public string Comment { get; set; }

        /// <summary>
        /// Inclusive bounds that the output's Validate reads for the two range roles.
        /// </summary>
        public double MaxNumericValue { get; set; }

        public double MinNumericValue { get; set; }

        public double NumericValue { get; set; }

        public string ParameterName { get; set; }

        public CalibrationInputParameterRole Role { get; set; }

        public string TextValue { get; set; }

        public global::Telbetor.Devices.DeviceParameterValueType ValueType { get; set; }

        /// <summary>
        /// Copies the name, Comment (as Description) and NumericValue into a new output and links
        /// the output back to this input, so the output's Validate reads this object's limits.
        /// DeviceCoefficient and NumericConstantWithMinMax are range-checked: with Min 0.9, Max 1.1
        /// and NumericValue 1.05, Result is true, while 1.2 gives false. TextValue is not copied,
        /// so the output keeps an empty TextValue.
        /// </summary>
        public CalibrationOutputParameter CreateOutputParameter(string parameterHeader)
        {
            var outputParameter = new CalibrationOutputParameter();
            outputParameter.ParameterName = this.ParameterName;
            // Must be set before Validate runs below, because Validate reads the limits through
            // InputParameter.
            outputParameter.InputParameter = this;
            outputParameter.ParameterHeader = parameterHeader;
            outputParameter.Description = this.Comment;
            outputParameter.NumericValue = this.NumericValue;
            switch (this.Role)
            {
                case CalibrationInputParameterRole.DeviceCoefficient:
                {
                    outputParameter.Result = outputParameter.Validate();
                    break;
                }
                case CalibrationInputParameterRole.NumericConstantWithMinMax:
                {
                    outputParameter.Result = outputParameter.Validate();
                    break;
                }
                // Device constants always pass and OnlyResult always starts failed; neither is
                // checked against limits.
                case CalibrationInputParameterRole.DeviceConstant:
                {
                    outputParameter.Result = true;
                    break;
                }
                case CalibrationInputParameterRole.OnlyResult:
                {
                    outputParameter.Result = false;
                    break;
                }
                // Any other role, including the constructor's None, throws
                // InvalidOperationException.
                default:
                {
                    throw new global::System.InvalidOperationException();
                }
            }
            return outputParameter;
        }
    }

    /// <summary>
    /// Result of one calibration parameter, tied to the input it came from; Validate recomputes
    /// Result from that input's role and limits.
    /// </summary>
    public class CalibrationOutputParameter
    {
        /// <summary>
        /// Numeric form: TextValue is left null rather than empty. InputParameter is stored as
        /// given, and Validate dereferences it, so it must not be null if Validate is called.
        /// </summary>
        public CalibrationOutputParameter(string parameterName, string parameterHeader, double value, bool result, CalibrationInputParameter inputParameter)
        {
            this.InputParameter = inputParameter;
            this.Result = result;
            this.NumericValue = value;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.AdditionalResultInfo = global::System.String.Empty;
            this.Description = global::System.String.Empty;
            this.Unit = global::System.String.Empty;
        }

        /// <summary>
        /// Text form: NumericValue keeps its default of 0 here, not NaN.
        /// </summary>
        public CalibrationOutputParameter(string parameterName, string parameterHeader, string textValue, bool result, CalibrationInputParameter inputParameter)
        {
            this.InputParameter = inputParameter;
            this.Result = result;
            this.TextValue = textValue;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.AdditionalResultInfo = global::System.String.Empty;
            this.Description = global::System.String.Empty;
            this.Unit = global::System.String.Empty;
        }

        /// <summary>
        /// The value defaults to NaN, so a range check run before a value is set fails, because
        /// every comparison with NaN is false. The fresh InputParameter has role None, which
        /// Validate treats as passing.
        /// </summary>
        public CalibrationOutputParameter()
        {
            this.InputParameter = new CalibrationInputParameter();
            this.NumericValue = global::System.Double.NaN;
            this.ParameterHeader = global::System.String.Empty;
            this.ParameterName = global::System.String.Empty;
            this.Result = false;
            this.TextValue = global::System.String.Empty;
            this.AdditionalResultInfo = global::System.String.Empty;
            this.Description = global::System.String.Empty;
            this.Unit = global::System.String.Empty;
        }

        public string AdditionalResultInfo { get; set; }

        public string Description { get; set; }

        public CalibrationInputParameter InputParameter { get; set; }

        public double NumericValue { get; set; }

        public string ParameterHeader { get; set; }

        public string ParameterName { get; set; }

        public bool Result { get; set; }

        public string TextValue { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// The range roles set Result from an inclusive check, so 1.1 passes against Max 1.1.
        /// OnlyResult returns Result as stored. Every other role returns true and leaves Result
        /// untouched, so the return value and Result can differ.
        /// </summary>
        public bool Validate()
        {
            switch (this.InputParameter.Role)
            {
                case CalibrationInputParameterRole.DeviceCoefficient:
                {
                    // NaN in the value or in either limit makes this check false.
                    this.Result = this.NumericValue <= this.InputParameter.MaxNumericValue && this.NumericValue >= this.InputParameter.MinNumericValue;
                    return this.Result;
                }
                case CalibrationInputParameterRole.NumericConstantWithMinMax:
                {
                    this.Result = this.NumericValue <= this.InputParameter.MaxNumericValue && this.NumericValue >= this.InputParameter.MinNumericValue;
                    return this.Result;
                }
                case CalibrationInputParameterRole.OnlyResult:
                {
                    return this.Result;
                }
                default:
                {
                    return true;
                }
            }
        }
    }

    /// <summary>
    /// A checked quantity: a measured value or text, an expected value, strict and intrinsic
    /// limits, and the Result that Validate derives according to Role. Each constructor first
    /// resets every field, so anything it does not set is NaN, empty or false. It then fixes the
    /// Role according to the overload used.
    /// </summary>
    public class CommonCheckedParameter
    {
        /// <summary>
        /// Result-only overload: Role is OnlyResult, so Validate just returns the given result.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.OnlyResult;
        }

        /// <summary>
        /// Value with strict limits; the intrinsic limits stay NaN.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, double minimum, double maximum, double expected, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ExpectedNumericValue = expected;
            this.StrictMinNumericValue = minimum;
            this.StrictMaxNumericValue = maximum;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstantWithMinMax;
        }

        /// <summary>
        /// As the strict-limit overload, plus an uncertainty value that Validate does not read.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, double minimumStrictError, double maximumStrictError, double expected, double uncertainty, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ExpectedNumericValue = expected;
            this.StrictMinNumericValue = minimumStrictError;
            this.StrictMaxNumericValue = maximumStrictError;
            this.UncertaintyValue = uncertainty;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstantWithMinMax;
        }

        /// <summary>
        /// Full overload with strict and intrinsic limits and an uncertainty; Validate prefers the
        /// strict pair unless both are NaN.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, double minimumStrictError, double maximumStrictError, double minIntrinsicError, double maxIntrinsicError, double expected, double uncertainty, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ExpectedNumericValue = expected;
            this.StrictMinNumericValue = minimumStrictError;
            this.StrictMaxNumericValue = maximumStrictError;
            this.IntrinsicMinNumericValue = minIntrinsicError;
            this.IntrinsicMaxNumericValue = maxIntrinsicError;
            this.UncertaintyValue = uncertainty;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstantWithMinMax;
        }

        /// <summary>
        /// Same as the full overload without uncertainty.
        /// CommonInputParameter.CreateCheckedParameter builds its deviation and min/max parameters
        /// through this one.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, double minimumStrictError, double maximumStrictError, double minIntrinsicError, double maxIntrinsicError, double expected, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ExpectedNumericValue = expected;
            this.StrictMinNumericValue = minimumStrictError;
            this.StrictMaxNumericValue = maximumStrictError;
            this.IntrinsicMinNumericValue = minIntrinsicError;
            this.IntrinsicMaxNumericValue = maxIntrinsicError;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstantWithMinMax;
        }

        /// <summary>
        /// Exact-match numeric overload: Validate compares the rounded value with the expected
        /// value using ==.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, double expected, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ExpectedNumericValue = expected;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstant;
        }

        /// <summary>
        /// Numeric overload without an expected value: ExpectedNumericValue stays NaN, and
        /// Validate's == comparison with NaN returns false.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, double value, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.NumericValue = value;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.NumericConstant;
        }

        /// <summary>
        /// Text overload with expected text; Validate compares the two strings ordinally, including
        /// case.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, string textValue, string expectedTextValue, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.TextValue = textValue;
            this.ExpectedTextValue = expectedTextValue;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.TextConstant;
        }

        /// <summary>
        /// Text overload without expected text: ExpectedTextValue stays empty, so only an empty
        /// TextValue validates.
        /// </summary>
        public CommonCheckedParameter(string parameterName, string parameterHeader, string textValue, bool result)
        {
            this.ResetParameterValues();
            this.Result = result;
            this.TextValue = textValue;
            this.ParameterName = parameterName;
            this.ParameterHeader = parameterHeader;
            this.Role = InputParameterRole.TextConstant;
        }

        public CommonCheckedParameter()
        {
            this.ResetParameterValues();
            this.Role = InputParameterRole.OnlyResult;
        }

        /// <summary>
        /// Every constructor resets this to false; Validate does not consult it.
        /// </summary>
        public bool SkipValidate { get; set; }

        public string AdditionalResultInfo { get; set; }

        public string Description { get; set; }

        public double ExpectedNumericValue { get; set; }

        public string ExpectedTextValue { get; set; }

        public double StrictMaxNumericValue { get; set; }

        public double StrictMinNumericValue { get; set; }

        public double NumericValue { get; set; }

        public double IntrinsicMinNumericValue { get; set; }

        public double IntrinsicMaxNumericValue { get; set; }

        /// <summary>
        /// Stored only; Validate does not use it.
        /// </summary>
        public double UncertaintyValue { get; set; }

        public string ParameterHeader { get; set; }

        public string ParameterName { get; set; }

        public bool Result { get; set; }

        public InputParameterRole Role { get; set; }

        public string TextValue { get; set; }

        public bool InAccreditation { get; set; }

        /// <summary>
        /// ResetParameterValues does not touch this, so it starts at 0, which makes Validate skip
        /// rounding. The input factories copy ResolutionValue into it.
        /// </summary>
        public double Resolution { get; set; }

        /// <summary>
        /// First brings every limit, the expected value and the measured value to the same
        /// resolution, then applies the role's rule and stores the outcome in Result. A Resolution
        /// of 0 or NaN leaves the values as they are. Below 1, values are rounded to the
        /// resolution's decimal count. At 1 or more, values snap to the nearest multiple.
        /// Math.Round's default rounds a midpoint to even, so 12.5 with resolution 5 gives 2.5,
        /// then 2, then 10.
        /// </summary>
        public virtual bool Validate()
        {
            double intrinsicMax;
            double intrinsicMin;
            double strictMax;
            double strictMin;
            double expected;
            double measured;
            // Rounding limits and values alike means values that agree at the resolution compare
            // as equal.
            if (!Double.IsNaN(Resolution) && Resolution != 0.0D)
            {
                if (Resolution < 1.0D)
                {
                    // Rounds to the resolution's decimal count rather than to its multiple: a
                    // resolution of 0.05 gives two decimals, so 1.03 stays 1.03 instead of
                    // becoming 1.05.
                    int decimalCount = GetDecimalCount(Resolution);
                    intrinsicMax = Math.Round(IntrinsicMaxNumericValue, decimalCount);
                    intrinsicMin = Math.Round(IntrinsicMinNumericValue, decimalCount);
                    strictMax = Math.Round(StrictMaxNumericValue, decimalCount);
                    strictMin = Math.Round(StrictMinNumericValue, decimalCount);
                    expected = Math.Round(ExpectedNumericValue, decimalCount);
                    measured = Math.Round(NumericValue, decimalCount);
                }
                else
                {
                    // Whole-number resolutions snap to multiples: 7.6 with resolution 2 gives 3.8,
                    // then 4, then 8.
                    intrinsicMax = Math.Round(IntrinsicMaxNumericValue / Resolution, 0) * Resolution;
                    intrinsicMin = Math.Round(IntrinsicMinNumericValue / Resolution, 0) * Resolution;
                    strictMax = Math.Round(StrictMaxNumericValue / Resolution, 0) * Resolution;
                    strictMin = Math.Round(StrictMinNumericValue / Resolution, 0) * Resolution;
                    measured = Math.Round(NumericValue / Resolution, 0) * Resolution;
                    expected = Math.Round(ExpectedNumericValue / Resolution, 0) * Resolution;
                }
            }
            else
            {
                intrinsicMax = IntrinsicMaxNumericValue;
                intrinsicMin = IntrinsicMinNumericValue;
                strictMax = StrictMaxNumericValue;
                strictMin = StrictMinNumericValue;
                expected = ExpectedNumericValue;
                measured = NumericValue;
            }
            switch (this.Role)
            {
                // If both strict limits are NaN, the intrinsic pair decides. If only one strict
                // limit is NaN, that comparison is false and the check fails. Bounds are
                // inclusive.
                case InputParameterRole.NumericConstantWithMinMax:
                {
                    if (Double.IsNaN(strictMax) && Double.IsNaN(strictMin))
                    {
                        this.Result = measured <= intrinsicMax && measured >= intrinsicMin;
                    }
                    else
                    {
                        this.Result = measured <= strictMax && measured >= strictMin;
                    }
                    return this.Result;
                }
                // Deviation roles use the same rule as the min/max role.
                case InputParameterRole.NumericConstantWithDeviation:
                {
                    if (Double.IsNaN(strictMax) && Double.IsNaN(strictMin))
                    {
                        this.Result = measured <= intrinsicMax && measured >= intrinsicMin;
                    }
                    else
                    {
                        this.Result = measured <= strictMax && measured >= strictMin;
                    }
                    return this.Result;
                }
                // Exact equality after rounding; NaN on either side never matches.
                case InputParameterRole.NumericConstant:
                {
                    this.Result = measured == expected;
                    return this.Result;
                }
                case InputParameterRole.TextConstant:
                {
                    // string.Equals here is ordinal and case-sensitive, and TextValue must not be
                    // null.
                    this.Result = this.TextValue.Equals(this.ExpectedTextValue);
                    return this.Result;
                }
                case InputParameterRole.OnlyResult:
                {
                    return this.Result;
                }
                // Any other role value throws InvalidOperationException.
                default:
                {
                    throw new InvalidOperationException();
                }
            }
        }

        /// <summary>
        /// Counts the digits after the decimal separator of the resolution, formatted with at most
        /// 15 decimals in the current culture. Replacing '.' with ',' lets the split work with
        /// either separator. 0.005 gives 3 and 0.25 gives 2. Whole numbers, 0 and NaN give 0,
        /// because there is no second part.
        /// </summary>
        private int GetDecimalCount(double resolution)
        {
            var s_resolution = resolution.ToString("0.###############").TrimEnd('0').Replace('.', ',').Split(',');
            if (s_resolution.Length != 2)
            {
                return 0;
            }
            return s_resolution[1].Length;
        }

        /// <summary>
        /// Sets text fields to empty, numbers to NaN and flags to false. Role and Resolution are
        /// left alone, so each constructor sets Role after calling this.
        /// </summary>
        private void ResetParameterValues()
        {
            this.ParameterHeader = String.Empty;
            this.ParameterName = String.Empty;
            this.StrictMaxNumericValue = Double.NaN;
            this.StrictMinNumericValue = Double.NaN;
            this.IntrinsicMinNumericValue = Double.NaN;
            this.IntrinsicMaxNumericValue = Double.NaN;
            this.NumericValue = Double.NaN;
            this.ExpectedNumericValue = Double.NaN;
            this.TextValue = String.Empty;
            this.ExpectedTextValue = String.Empty;
            this.Result = false;
            this.AdditionalResultInfo = String.Empty;
            this.Description = String.Empty;
            this.SkipValidate = false;
            this.UncertaintyValue = Double.NaN;
            this.InAccreditation = false;
        }
    }

    /// <summary>
    /// Collection whose Add replaces an item that has the same ParameterName, keeping it in place
    /// instead of appending a second one.
    /// </summary>
    public class CommonCollection<T> : Collection<T>
    {
        /// <summary>
        /// Declared with new, so it hides Collection&lt;T&gt;.Add: calls made through a
        /// Collection&lt;T&gt; or interface reference, and Insert, skip the name check. Both the
        /// stored items and the new item must be CommonCheckedParameter; for anything else the
        /// as-cast gives null and the property access throws. For example, with items named V1 and
        /// V2, adding an item named V2 yields V1 followed by the new item, and the count stays the
        /// same.
        /// </summary>
        public new void Add(T item)
        {
            bool nameIsNew = true;
            int index = -1;
            foreach (var itm in this.Items)
            {
                // Names are compared with the invariant culture and are case-sensitive; only the
                // first match is replaced.
                if ((itm as Telbetor.CommonPrototypes.CommonCheckedParameter).ParameterName.Equals((item as Telbetor.CommonPrototypes.CommonCheckedParameter).ParameterName, StringComparison.InvariantCulture))
                {
                    nameIsNew = false;
                    index = this.Items.IndexOf(itm);
                    break;
                }
            }
            if (nameIsNew)
            {
                base.Add(item);
            }
            else
            {
                if (index >= 0)
                {
                    // RemoveAt followed by Insert at the same index keeps the item's position in
                    // the list.
                    base.RemoveAt(index);
                    base.Insert(index, item);
                }
            }
        }
    }

    /// <summary>
    /// Configured limits for one checked quantity, given either as fixed values (min/max, an
    /// expected value, expected text) or as deviations from an expected value.
    /// CreateCheckedParameter turns them into a CommonCheckedParameter whose Validate applies them.
    /// </summary>
    public class CommonInputParameter
    {
        /// <summary>
        /// Role starts as OnlyResult; TextValue and VariantName stay null, and every numeric field
        /// starts at 0.
        /// </summary>
        public CommonInputParameter()
        {
            this.ParameterName = String.Empty;
            this.Comment = String.Empty;
            this.Role = InputParameterRole.OnlyResult;
        }

        public string Comment { get; set; }

        public double StrictMaxNumericValue { get; set; }

        public double StrictMinNumericValue { get; set; }

        /// <summary>
        /// In the deviation fields, the plain one is multiplied by a value (nominalValue or
        /// ExpectedNumericValue, depending on the overload). The Digits one is an absolute offset
        /// applied after it.
        /// </summary>
        public double StrictMinNumericValueDeviation { get; set; }

        public double StrictMinNumericValueDeviationDigits { get; set; }

        public double StrictMaxNumericValueDeviation { get; set; }

        public double StrictMaxNumericValueDeviationDigits { get; set; }

        public double IntrinsicMaxNumericValue { get; set; }

        public double IntrinsicMinNumericValue { get; set; }

        public double IntrinsicMinNumericValueDeviation { get; set; }

        public double IntrinsicMinNumericValueDeviationDigits { get; set; }

        public double IntrinsicMaxNumericValueDeviation { get; set; }

        public double IntrinsicMaxNumericValueDeviationDigits { get; set; }

        public double ExpectedNumericValue { get; set; }

        public string ParameterName { get; set; }

        public InputParameterRole Role { get; set; }

        public string TextValue { get; set; }

        public double RangeValue { get; set; }

        /// <summary>
        /// Used to round the computed limits, and copied into the checked parameter's Resolution,
        /// which Validate rounds with.
        /// </summary>
        public double ResolutionValue { get; set; }

        public int ExponentValue { get; set; }

        public List<string> VariantName { get; set; }

        public string ParameterNameShortcut { get; set; }

        /// <summary>
        /// Nominal-based overload, valid only for NumericConstantWithDeviation. Each limit is
        /// ExpectedNumericValue minus or plus deviation × nominalValue and the digits offset. With
        /// Expected 10, nominal 10, deviation 0.01 and digits 0.02, the strict pair is 9.88 and
        /// 10.12. The result has role NumericConstantWithMinMax, a measured value of 0 and Result
        /// false.
        /// </summary>
        public virtual CommonCheckedParameter CreateCheckedParameter(string parameterHeader, double nominalValue)
        {
            CommonCheckedParameter checkedParameter = new CommonCheckedParameter();
            if (this.Role == InputParameterRole.NumericConstantWithDeviation)
            {
                double minValue = this.ExpectedNumericValue - this.StrictMinNumericValueDeviation * nominalValue - this.StrictMinNumericValueDeviationDigits;
                double maxValue = this.ExpectedNumericValue + this.StrictMaxNumericValueDeviation * nominalValue + this.StrictMaxNumericValueDeviationDigits;
                // Computed before the zero check; when ResolutionValue is 0 it is 0 and goes
                // unused.
                var decimalCount = GetDecimalCount(this.ResolutionValue);
                // A ResolutionValue of 0 leaves the limits unrounded, as Validate does.
                if (this.ResolutionValue == 0.0D)
                {
                }
                else if (this.ResolutionValue < 1.0D)
                {
                    minValue = Math.Round(minValue, decimalCount);
                    maxValue = Math.Round(maxValue, decimalCount);
                }
                else
                {
                    minValue = Math.Round(minValue / this.ResolutionValue, 0) * this.ResolutionValue;
                    maxValue = Math.Round(maxValue / this.ResolutionValue, 0) * this.ResolutionValue;
                }
                // The strict-only parameter is built first, so it is what gets returned if the
                // intrinsic block below throws.
                checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, 0.0D, minValue, maxValue, this.ExpectedNumericValue, false);
                try
                {
                    // Intrinsic limits use the same formula with the intrinsic deviations and the
                    // same rounding.
                    double intrinsicMinValue = this.ExpectedNumericValue - this.IntrinsicMinNumericValueDeviation * nominalValue - this.IntrinsicMinNumericValueDeviationDigits;
                    double intrinsicMaxValue = this.ExpectedNumericValue + this.IntrinsicMaxNumericValueDeviation * nominalValue + this.IntrinsicMaxNumericValueDeviationDigits;
                    if (this.ResolutionValue == 0.0D)
                    {
                    }
                    else if (this.ResolutionValue < 1.0D)
                    {
                        intrinsicMinValue = Math.Round(intrinsicMinValue, decimalCount);
                        intrinsicMaxValue = Math.Round(intrinsicMaxValue, decimalCount);
                    }
                    else
                    {
                        intrinsicMinValue = Math.Round(intrinsicMinValue / this.ResolutionValue, 0) * this.ResolutionValue;
                        intrinsicMaxValue = Math.Round(intrinsicMaxValue / this.ResolutionValue, 0) * this.ResolutionValue;
                    }
                    // Replaces the strict-only parameter with one that carries both pairs of
                    // limits.
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, 0.0D, minValue, maxValue, intrinsicMinValue, intrinsicMaxValue, this.ExpectedNumericValue, false);
                }
                catch
                {
                }
            }
            else
            {
                // Any other role throws InvalidOperationException.
                throw new InvalidOperationException();
            }
            // Comment becomes Description, and Resolution carries ResolutionValue so Validate
            // rounds measured values with it.
            checkedParameter.Description = this.Comment;
            checkedParameter.Resolution = this.ResolutionValue;
            return checkedParameter;
        }

        /// <summary>
        /// Role-driven overload: builds the checked parameter that matches this input's role, with
        /// a measured value of 0 (or empty text) and Result false.
        /// </summary>
        public virtual CommonCheckedParameter CreateCheckedParameter(string parameterHeader)
        {
            CommonCheckedParameter checkedParameter = new CommonCheckedParameter();
            switch (this.Role)
            {
                case InputParameterRole.NumericConstantWithDeviation:
                {
                    double minValue = Double.NaN;
                    double maxValue = Double.NaN;
                    double intrinsicMinValue = Double.NaN;
                    double intrinsicMaxValue = Double.NaN;

                    // Limits here are rounded one decimal finer than a tenth of ResolutionValue:
                    // 0.01 gives a resolution of 0.001 and a decimal count of 3, so values round
                    // to 4 decimals. A ResolutionValue of 0 gives a decimal count of 0 and
                    // rounding to one decimal. A ResolutionValue above 10 snaps values to
                    // multiples of a tenth of it, so 20 snaps to multiples of 2.
                    double resolution = this.ResolutionValue / 10.0D;
                    int decimalCount = GetDecimalCount(resolution);
                    // The relative deviation is taken around the expected value on either side.
                    // For Expected 10, deviation 0.01 and digits 0.02, the limits are 9.88 and
                    // 10.12. For Expected −10 with the same inputs, the min side uses 1 +
                    // deviation, giving −10.12 and −9.88. Either way the band stays below and
                    // above the expected value.
                    if (this.ExpectedNumericValue >= 0)
                    {
                        minValue = this.ExpectedNumericValue * (1.0D - this.StrictMinNumericValueDeviation) - this.StrictMinNumericValueDeviationDigits;
                        maxValue = this.ExpectedNumericValue * (1.0D + this.StrictMaxNumericValueDeviation) + this.StrictMaxNumericValueDeviationDigits;
                    }
                    else
                    {
                        minValue = this.ExpectedNumericValue * (1.0D + this.StrictMinNumericValueDeviation) - this.StrictMinNumericValueDeviationDigits;
                        maxValue = this.ExpectedNumericValue * (1.0D - this.StrictMaxNumericValueDeviation) + this.StrictMaxNumericValueDeviationDigits;
                    }
                    // A NaN ResolutionValue fails this test and takes the snap branch, which
                    // yields NaN limits.
                    if (resolution <= 1.0D)
                    {
                        minValue = Math.Round(minValue, decimalCount + 1);
                        maxValue = Math.Round(maxValue, decimalCount + 1);
                    }
                    else
                    {
                        minValue = Math.Round(minValue / resolution, 0) * resolution;
                        maxValue = Math.Round(maxValue / resolution, 0) * resolution;
                    }
                    try
                    {
                        if (this.ExpectedNumericValue >= 0)
                        {
                            intrinsicMinValue = this.ExpectedNumericValue * (1.0D - this.IntrinsicMinNumericValueDeviation) - this.IntrinsicMinNumericValueDeviationDigits;
                            intrinsicMaxValue = this.ExpectedNumericValue * (1.0D + this.IntrinsicMaxNumericValueDeviation) + this.IntrinsicMaxNumericValueDeviationDigits;
                        }
                        else
                        {
                            intrinsicMinValue = this.ExpectedNumericValue * (1.0D + this.IntrinsicMinNumericValueDeviation) - this.IntrinsicMinNumericValueDeviationDigits;
                            intrinsicMaxValue = this.ExpectedNumericValue * (1.0D - this.IntrinsicMaxNumericValueDeviation) + this.IntrinsicMaxNumericValueDeviationDigits;
                        }
                        if (resolution <= 1.0D)
                        {
                            intrinsicMinValue = Math.Round(intrinsicMinValue, decimalCount + 1);
                            intrinsicMaxValue = Math.Round(intrinsicMaxValue, decimalCount + 1);
                        }
                        else
                        {
                            intrinsicMinValue = Math.Round(intrinsicMinValue / resolution, 0) * resolution;
                            intrinsicMaxValue = Math.Round(intrinsicMaxValue / resolution, 0) * resolution;
                        }
                    }
                    catch
                    {
                        // If the intrinsic calculation throws, the intrinsic limits become NaN and
                        // the strict pair still applies.
                        intrinsicMinValue = Double.NaN;
                        intrinsicMaxValue = Double.NaN;
                    }
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, 0.0D, minValue, maxValue, intrinsicMinValue, intrinsicMaxValue, this.ExpectedNumericValue, false);
                    break;
                }
                case InputParameterRole.NumericConstantWithMinMax:
                {
                    // Fixed limits are passed through unrounded; Validate rounds them later with
                    // Resolution.
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, 0.0D, this.StrictMinNumericValue, this.StrictMaxNumericValue, this.IntrinsicMinNumericValue, this.IntrinsicMaxNumericValue, this.ExpectedNumericValue, false);
                    break;
                }
                case InputParameterRole.NumericConstant:
                {
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, 0.0D, this.ExpectedNumericValue, false);
                    break;
                }
                case InputParameterRole.TextConstant:
                {
                    // This input's TextValue becomes the expected text, while the measured text
                    // starts empty.
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, String.Empty, this.TextValue, false);
                    break;
                }
                case InputParameterRole.OnlyResult:
                {
                    // Result-only parameter that starts as failed.
                    checkedParameter = new CommonCheckedParameter(this.ParameterName, parameterHeader, false);
                    break;
                }
                default:
                {
                    // Any other role throws InvalidOperationException.
                    throw new InvalidOperationException();
                }
            }
            checkedParameter.Description = this.Comment;
            checkedParameter.Resolution = this.ResolutionValue;
            return checkedParameter;
        }

        /// <summary>
        /// MemberwiseClone copies the fields one to one, so the copy shares the same VariantName
        /// list instance, and a change to the list through one object shows in the other.
        /// </summary>
        public CommonInputParameter ShallowCopy()
        {
            return (CommonInputParameter)this.MemberwiseClone();
        }

        /// <summary>
        /// Same decimal-count routine as in CommonCheckedParameter, with the same results.
        /// </summary>
        private int GetDecimalCount(double resolution)
        {
            var s_resolution = resolution.ToString("0.###############").TrimEnd('0').Replace('.', ',').Split(',');
            if (s_resolution.Length != 2)
            {
                return 0;
            }
            return s_resolution[1].Length;
        }
    }
}
