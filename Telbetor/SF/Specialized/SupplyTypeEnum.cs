namespace Telbetor.SF.Specialized;

   /// <summary>
   /// Type of powering of testing instrument
    /// </summary>
    public enum SupplyTypeEnum
    {
      /// <summary>
      /// Chargers supplying test current, when instrument is not in measurement mode
      /// </summary>
        ChargerSupply,
      /// <summary>
      /// Battery is source of test current
      /// </summary>
        BatterySupply,
      /// <summary>
      /// AC current supplying via double mode power supply
      /// </summary>
      LinearPowerSupply,
      /// <summary>
      /// Not defined source of testing power
      /// </summary>
      NotDefined,

    }
