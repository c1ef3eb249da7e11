namespace Telbetor.Localization;

/// <summary>
/// Measurement method of a loop measurement: with two clamps or with three clamps.
/// </summary>
public enum MeasurementsMethods
{
    ИспользоватьДвухЗажимный,
    ИспользоватьТрехЗажимный
}
