/*
 * Re measurement variants whose values are the stage 2 ControlRegister start codes 0x00E1 to
 * 0x00E5, so a cast turns a variant into its start code.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MeasureFunctionCodeRe : ushort
    {
        Re3p = ControlRegister.StartMeasurementRe3p,
        Re4p = ControlRegister.StartMeasurementRe4p,
        Resistivity = ControlRegister.StartMeasurementResistivity,
        Re3pClamps = ControlRegister.StartMeasurementRe3pClamp,
        Re2xClamps = ControlRegister.StartMeasurementTwoClamps,
    }
}
