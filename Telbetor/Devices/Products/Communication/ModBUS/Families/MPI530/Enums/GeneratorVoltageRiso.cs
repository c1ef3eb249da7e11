/*
 * Riso test voltages whose long values equal the volts in each name, from 10 to 2500.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum GeneratorVoltageRiso : long
    {
        Voltage10V = 10,
        Voltage50V = 50,
        Voltage100V = 100,
        Voltage250V = 250,
        Voltage500V = 500,
        Voltage1000V = 1000,
        Voltage1500V = 1500,
        Voltage2500V = 2500,
    }
}
