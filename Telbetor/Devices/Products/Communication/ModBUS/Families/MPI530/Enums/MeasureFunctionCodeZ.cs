/*
 * Z measurement variants. ZLN, ZLPe and ZLPeRCD reuse the ControlRegister codes 0x0100 to 0x0102;
 * the Auto, Fast and FastAuto RCD variants count on to 0x0103, 0x0104 and 0x0105, and ZLL is 0.
 */
namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI530.Enums
{
    public enum MeasureFunctionCodeZ : ushort
    {
        ZLN = ControlRegister.StartMeasurementZlnZll,
        ZLL = 0,
        ZLPe = ControlRegister.StartMeasurementZlpe,
        ZLPeRCD = ControlRegister.StartMeasurementZlpRCD,
        ZLPeRCDAuto = ZLPeRCD + 1,
        ZLPeRCDFast = ZLPeRCDAuto + 1,
        ZLPeRCDFastAuto = ZLPeRCDFast + 1,
    }
}
