namespace Telbetor.SF.Specialized.Enum;

/// <summary>
/// Defines how external session data access is granted
/// </summary>
public enum SessionExternalDataAccessType
{
   /// <summary>
   /// External session data access is not defined
   /// </summary>
   None,

   /// <summary>
   /// External session data access is not available
   /// </summary>
   Unavailable,

   /// <summary>
   /// External session data access is available
   /// </summary>
   Available,

}
