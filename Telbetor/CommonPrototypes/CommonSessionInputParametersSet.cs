/*
 * Holds a named set of input parameters and input variants tied to a device type, along with
 * record details such as id, user, comment and modification time. The constructor gives every
 * field a defined default, and the string indexer lets callers fetch one parameter by name as a
 * separate copy.
 */
using System;
using System.Collections.ObjectModel;
using Telbetor.SF.Properties;

namespace Telbetor.CommonPrototypes;

public class CommonSessionInputParametersSet
{
    /// <summary>
    /// Created once in the constructor and never reassigned in this class; callers fill and edit it
    /// through CheckingParameters, so the indexer searches whatever it holds at call time.
    /// </summary>
    private Collection<CommonInputParameter> m_InputParameters;
    private Collection<InputVariant> m_CheckingVaraintsForDevice;

    public CommonSessionInputParametersSet()
    {
        SetName = string.Empty;
        // -1 is the default for both ids, so a new set reads SetId == -1 and DeviceTypeId == -1
        // until a caller assigns real values.
        SetId = -1;
        DeviceTypeId = -1;
        ModificationTime = DateTime.MinValue;
        Comment = string.Empty;
        User = string.Empty;
        m_InputParameters = [];
        m_CheckingVaraintsForDevice = [];
    }

    /// <summary>
    /// Returns the live collection rather than a copy, so items added through it are found by the
    /// indexer.
    /// </summary>
    public Collection<CommonInputParameter> CheckingParameters => m_InputParameters;

    public Collection<InputVariant> CheckingVariants => m_CheckingVaraintsForDevice;

    public string Comment { get; set; }

    public int DeviceTypeId { get; set; }

    public DateTime ModificationTime { get; set; }

    public long SetId { get; set; }

    public string SetName { get; set; }

    public string User { get; set; }

    public CommonInputParameter this[string parameterName]
    {
        get
        {
            // Linear scan in list order using case-sensitive string.Equals; if two entries share a
            // name, the first one wins (e.g. matching entries at positions 2 and 5 give a copy of
            // entry 2).
            for (int i = 0; i < CheckingParameters.Count; ++i)
            {
                if (CheckingParameters[i].ParameterName.Equals(parameterName))
                {
                    CommonInputParameter p = CheckingParameters[i];
                    // A new instance is built field by field, so assigning properties on the
                    // returned object leaves the stored entry unchanged.
                    CommonInputParameter cipCloned = new()
                    {
                        Comment = p.Comment,
                        StrictMaxNumericValue = p.StrictMaxNumericValue,
                        StrictMinNumericValue = p.StrictMinNumericValue,
                        ExpectedNumericValue = p.ExpectedNumericValue,
                        StrictMinNumericValueDeviation = p.StrictMinNumericValueDeviation,
                        StrictMinNumericValueDeviationDigits = p.StrictMinNumericValueDeviationDigits,
                        StrictMaxNumericValueDeviation = p.StrictMaxNumericValueDeviation,
                        StrictMaxNumericValueDeviationDigits = p.StrictMaxNumericValueDeviationDigits,
                        IntrinsicMaxNumericValue = p.IntrinsicMaxNumericValue,
                        IntrinsicMinNumericValue = p.IntrinsicMinNumericValue,
                        IntrinsicMinNumericValueDeviation = p.IntrinsicMinNumericValueDeviation,
                        IntrinsicMinNumericValueDeviationDigits = p.IntrinsicMinNumericValueDeviationDigits,
                        IntrinsicMaxNumericValueDeviation = p.IntrinsicMaxNumericValueDeviation,
                        IntrinsicMaxNumericValueDeviationDigits = p.IntrinsicMaxNumericValueDeviationDigits,
                        ParameterName = p.ParameterName,
                        Role = p.Role,
                        RangeValue = p.RangeValue,
                        ResolutionValue = p.ResolutionValue,
                        ExponentValue = p.ExponentValue,
                        VariantName = p.VariantName
                    };
                    // TextValue is copied only when non-empty; a null or empty source leaves the
                    // copy's TextValue at the new object's default.
                    if (!string.IsNullOrEmpty(p.TextValue))
                        cipCloned.TextValue = p.TextValue;

                    return cipCloned;
                }
            }
            // Reached only when no entry matches, including when the collection is empty or
            // parameterName is null.
            throw new ArgumentOutOfRangeException(string.Format(Resources.E_InputParameterOutOfRange, parameterName));
        }
    }
}
