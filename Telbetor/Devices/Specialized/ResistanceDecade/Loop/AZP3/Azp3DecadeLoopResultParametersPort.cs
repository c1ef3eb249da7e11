/*
 * Turns a port, a loop resistor or the coil into a port descriptor inherited from
 * ResultParametersPort. Every constructor resolves its argument to a Ports value and passes it to
 * SetPortParameters. That method fills in the shared address, the channel number, the name and the
 * number.
 */
using Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3.Enums;

namespace Telbetor.Devices.Specialized.ResistanceDecade.Loop.AZP3;

public class Azp3DecadeLoopResultParametersPort : CrossDevice.Containers.ResultParametersPort
{
    public Azp3DecadeLoopResultParametersPort(int port)
    {
        // The int is cast without a range check, so a value with no matching case throws
        // NotImplementedException in SetPortParameters.
        SetPortParameters((Ports)port);
    }

    public Azp3DecadeLoopResultParametersPort(Ports port)
    {
        SetPortParameters(port);
    }

    public Azp3DecadeLoopResultParametersPort(Resistors resistor)
    {
        // No resistor maps to S7, S16 or S17, so those ports come only from the other
        // constructors; S16 is the coil's port.
        var port = resistor switch
        {
            Resistors.Loop_0_1Ohm => Ports.S1,
            Resistors.Loop_0_22Ohm => Ports.S2,
            Resistors.Loop_0_47Ohm => Ports.S3,
            Resistors.Loop_1Ohm => Ports.S4,
            Resistors.Loop_2Ohm => Ports.S5,
            Resistors.Loop_5Ohm => Ports.S6,
            Resistors.Loop_9_9Ohm => Ports.S8,
            Resistors.Loop_20Ohm => Ports.S9,
            Resistors.Loop_44Ohm => Ports.S10,
            Resistors.Loop_100Ohm => Ports.S11,
            Resistors.Loop_220Ohm => Ports.S12,
            Resistors.Loop_470Ohm => Ports.S13,
            Resistors.Loop_1kOhm => Ports.S14,
            Resistors.Loop_2kOhm => Ports.S15,
            _ => throw new ArgumentOutOfRangeException()
        };
        SetPortParameters(port);
    }

    public Azp3DecadeLoopResultParametersPort(Coils coil)
    {
        // A coil missing from this table makes the indexer throw KeyNotFoundException.
        var port = new Dictionary<Coils, Ports>
        {
            { Coils.Coil0, Ports.S16 },
        }[coil];
        SetPortParameters(port);
    }

    private void SetPortParameters(Ports port)
    {
        // Every port descriptor is marked writable and uses the same address.
        const bool readOnlyValue = false;
        byte address = AddressProccesorSteering;

        // Channel numbers don't follow port order: Resistors.Loop_2Ohm gives S5, which sets
        // NumberOfPort to 27 and Name to "S5".
        var sequencePortNumber = port switch
        {
            Ports.S16 => (byte)1,
            Ports.S1 => (byte)4,
            Ports.S2 => (byte)5,
            Ports.S3 => (byte)6,
            Ports.S4 => (byte)7,
            Ports.S5 => (byte)27,
            Ports.S6 => (byte)12,
            Ports.S8 => (byte)9,
            Ports.S9 => (byte)8,
            Ports.S10 => (byte)11,
            Ports.S11 => (byte)10,
            Ports.S12 => (byte)28,
            Ports.S13 => (byte)29,
            Ports.S14 => (byte)30,
            Ports.S15 => (byte)3,
            Ports.S7 => (byte)2,
            Ports.S17 => (byte)23,

            _ => throw new NotImplementedException()
        };

        ReadOnlyValue = readOnlyValue;
        Address = address;
        NumberOfPort = sequencePortNumber;
        Name = port.ToString();
        Number = (int)port;
    }
}
