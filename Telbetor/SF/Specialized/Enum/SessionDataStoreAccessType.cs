namespace Telbetor.SF.Specialized.Enum;


/// <summary>
/// Defines how session data store type is achieved
/// </summary>
public enum SessionDataStoreAccessType
{
   /// <summary>
   /// Session data store is not defined
   /// </summary>
   None,

   /// <summary>
   /// Session data store is local
   /// </summary>
   Local,

   /// <summary>
   /// Session data store is remote(centralized)
   /// </summary>
   Centralized,

}
