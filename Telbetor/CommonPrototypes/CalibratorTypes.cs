namespace Telbetor.CommonPrototypes
{
    /// <summary>
    /// Typy kalibratorów
    /// </summary>
    public enum CalibratorTypes
    {
        
        /// <summary>
        /// Kalibracja odbywa się ręcznie - potwierdzenie wykonania programu kalibracyjnego przez operatora bez interakcji (wpisywanie danych) z zewnętrznym kalibratorem
        /// </summary>
        Manual,
        /// <summary>
        /// Kalibracja odbywa się automatycznie - przy użyciu kalibratora Calmet C-101
        /// </summary>
        CalmetC101,  
        /// <summary>
        /// Kalibracja odbywa się automatycznie - przy użyciu kalibratora Fluke 5502A
        /// </summary>
        Fluke5502A,
        /// <summary>
        /// Kalibracja odbywa się automatycznie - przy użyciu kalibratora Calmet C-300
        /// </summary>
        CalmetC300
    }
}
