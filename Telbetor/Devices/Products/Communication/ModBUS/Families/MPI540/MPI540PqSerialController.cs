using Telbetor.Devices.Products.Communication.PQM.Families.PQM707;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

/// <summary>
/// Controller of the power-quality module of the MPI-540: the PQM-707 commands, carried through
/// the meter.
/// </summary>
public abstract class MPI540PqSerialController<TSerialPortCommunication, TFrameBuilder>
    : PQM707SerialController<TSerialPortCommunication, TFrameBuilder>
    where TSerialPortCommunication : MPI540PqSerialPortCommunication<TFrameBuilder>, new()
    where TFrameBuilder : MPI540PqFrameBuilder, new()
{
    public void SetOutputPqToOutputMeter(bool state)
    {
        SerialCommunication.SetOutputPqToOutputMeter(state);
    }
}
