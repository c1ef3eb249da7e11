namespace Telbetor.Devices.Products.Enums
{
    /// <summary>
    /// PQM-701 clamp selection codes sent after 'C','A' to switch the current inputs to hard ('C')
    /// or flexible ('F') clamps before a current calibration.
    /// </summary>
    public enum CalibrationShortClampCodeEnum
    {
        CalibrationShortClampCode = 'C',
        CalibrationShortClampCodeF = 'F'
    }
}
