namespace Telbetor.CommonPrototypes
{
    /// <summary>
    /// Rola wymaganego parametru kalibracyjnego
    /// </summary>
    public enum CalibrationInputParameterRole
    {
        /// <summary>
        /// Parametr nie spełniający żadnej z roli wymenionych poniżej
        /// </summary>
        None,
        /// <summary>
        /// Parametr numeryczny
        /// </summary>
        NumericConstant,
        /// <summary>
        /// Parametr tekstowy
        /// </summary>
        TextConstant,
        /// <summary>
        /// Parametr wartości wymaganej, kalibrator wyciąga ją z urządzenia automatycznie - numer seryjny urządzenia, sprzętowa wersja urządzenia
        /// </summary>
        DeviceConstant,
        /// <summary>
        /// Współczynnik kalibracyjny zapamiętany w urządzeniu
        /// </summary>
        DeviceCoefficient,
        /// <summary>
        /// Parametr wymagany - wartość całkowita z nałożonymi granicami Min/Max
        /// </summary>
        NumericConstantWithMinMax,
        /// <summary>
        /// Parametr wyliczony - wynik
        /// </summary>
        OnlyResult
    }
}
