namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.EV
{
    /// <summary>
    /// Values start at 1, so a default 0 is not a defined response.
    /// </summary>
    public enum LineChangeResponseEnum
    {
        /// <summary>
        /// На контрольном проводе присутствуют переменные до ±12 В напряжения и переменные до ±1200 В фазных напряжений
        /// </summary>
        CP = 1,
        /// <summary>
        /// На проводе пилотирования присутствуют переменные до ±12 В напряжения и переменные до ±3000 В фазных напряжений
        /// </summary>
        PP = 2
    }

}
