/*
 * Lists session completeness states; Completed comes first, so it is 0, the default value.
 */
namespace Telbetor.SF.CommonPrototypes;

    /// <summary>
    /// Zupełność pomiaru
    /// </summary>
    public enum CompleteSessionStateEnum 
   {  
      Completed, 
      MissingCheckedParameteres, 
      NoUncertanityForSomeParameteres, 
      NoUncertanityForAllParameteres, 
   };
