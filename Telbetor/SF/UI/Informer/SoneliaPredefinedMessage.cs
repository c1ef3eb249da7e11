namespace Telbetor.SF.UI.Informer;

/// <summary>
/// I collection of preconfigured messages
/// </summary>
   public enum SoneliaPredefinedMessage
     {
        /// <summary>
        /// A message defining the service line telephone number
        /// </summary>
      ServiceLineF07 = 0,

     }
