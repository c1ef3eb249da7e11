using Telbetor.Devices.CrossDevice;
using Telbetor.Devices.CrossDevice.Enums;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

///<inheritdoc cref="ICrossDeviceFrameBuilder"/>
public class TesterPxFrameBuilder : CrossFrameBuilder
{
    /// <inheritdoc />
    public override ModulesAdresses ModuleAddress
    {
        get { return ModulesAdresses.TesterPx; }
    }

    /// <summary>
    /// Creates a steering frame for the EG8010 module.
    /// </summary>
    /// <param name="code">Program code.</param>
    /// <param name="data">Data byte.</param>
    internal byte[] CreateEg8010SteeringFrame(Eg8010Codes code, byte data)
    {
        // Six bytes are reserved here against five for the other frames because this frame carries
        // both a program code and a data byte.
        byte[] frame = CreateEmptyFrame(6);
        frame[1] = 69; //Command ID.
        frame[2] = (byte)code; //Program code.
        frame[3] = data; //Data.
        return CreateFinalFrame(frame);
    }

    internal byte[] CreateSetWiper(byte value)
    {
        // Frame layout: byte 1 holds the command ID and byte 2 the value; CreateFinalFrame
        // completes the frame.
        byte[] frame = CreateEmptyFrame(5);
        frame[1] = 114;
        frame[2] = value;
        return CreateFinalFrame(frame);
    }

    internal byte[] CreateGetVoltageFrame(byte voltages)
    {
        // Byte 2 carries the voltage mask, or the temperature selector, passed to GetVoltage.
        byte[] frame = CreateEmptyFrame(5);
        frame[1] = 65;
        frame[2] = voltages;
        return CreateFinalFrame(frame);
    }
}
