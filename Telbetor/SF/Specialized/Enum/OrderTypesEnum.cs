namespace Telbetor.SF.Specialized.Enum;

/// <summary>
/// Defines type of inspection
/// </summary>
public enum OrderTypesEnum
{
  /// <summary>
  /// Inspection is not defined
  /// </summary>
  NotDefined,
  /// <summary>
  /// Inspection is taken within production stage
  /// </summary>
  ProductionMode = 1,
  /// <summary>
  /// Inspection is taken within service mode
  /// </summary>
  ServiceMode,
  /// <summary>
  /// Inspection is taken within laboratory mode
  /// </summary>
  LaboratoryMode,

}
