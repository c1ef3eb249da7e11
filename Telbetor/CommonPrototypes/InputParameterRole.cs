namespace Telbetor.CommonPrototypes;

/// <summary>
/// The role decides which limit fields of an input parameter are read when judging a result. None
/// is the default value of this enum.
/// </summary>
public enum InputParameterRole
{
    None,
    TextConstant, // only upper value is relevant and deviations are regarded as substainial
    NumericConstant, // only upper value is relevant and deviations are regarded as substainial
    NumericConstantWithMinMax, // upper, lower and limit(min, max limit) values are relevant and deviations are regarded as substainial
    NumericConstantWithDeviation, // upper, lower, percentage deviation are relevant and deviations are regarded as substainial
    /// <summary>
    /// A parameter with this role is recorded and shown but has no limits to judge against.
    /// </summary>
    OnlyResult, // no substainial are present; it is only for the final result presentation and recording purposes
}
