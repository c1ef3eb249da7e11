/*
 * Adapts the inherited serial communication to replies that carry two bytes before the payload and
 * two bytes after it. OutputFrame strips those four bytes, and the read-size correction adds them
 * back. SetOutputPqToOutputMeter sends a switch frame and checks that the device confirmed it.
 */
using Telbetor.Devices.Products.Communication.PQM.Families.PQM707;

namespace Telbetor.Devices.Products.Communication.ModBUS.Families.MPI540;

/// <summary>
/// Serial communication with PQ.
/// </summary>
/// <typeparam name="TFrameBuilder">Type of the frame builder.</typeparam>
public class MPI540PqSerialPortCommunication<TFrameBuilder> : PQM707SerialPortCommunication<TFrameBuilder>
                                                      where TFrameBuilder : MPI540PqFrameBuilder, new()
{
    public override int CoefficientArraySize => 162;
    protected override Byte[] OutputFrame
    {
        get
        {
            // Copies everything except the first two and last two bytes. For example, a 10-byte
            // input buffer yields bytes 2 to 7, which is six bytes.
            Byte[] result = new Byte[SerialPort.GetInputBuffer().Length - 4];

            Array.Copy(SerialPort.GetInputBuffer(), 2, result, 0, result.Length);

            return result;
        }
    }
    protected override int NumberOfBytesToReadCorrection => 4;

    public void SetOutputPqToOutputMeter(bool state)
    {
        // Set before the exchange so that the read expects a six-byte reply. That reply is then
        // checked for confirmation.
        NumberOfBytesToRead = 6;
        Byte[] response = CommunicateWithCrcConfirmation(((MPI540PqFrameBuilder) FrameBuilder).CreateSetOutputPqToOutputMeter(state));
        CheckComfirmation(response);
    }
}
