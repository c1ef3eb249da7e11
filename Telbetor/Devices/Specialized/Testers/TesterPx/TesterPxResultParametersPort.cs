/*
 * Maps each TesterPx port to where it sits on the hardware: an address, a pin number within it,
 * and whether the port may only be read. Both constructors lead into one switch that sets these
 * fields and then records the port's name and numeric enum value. A descriptor built from a relay
 * number therefore matches one built from the enum member. Processor pins keep
 * AddressProccesorSteering as their address, while the S, K and free pins sit at addresses 0 and
 * 1, with pins counted from 0 to 15.
 */
using Telbetor.Devices.CrossDevice.Containers;
using Telbetor.Devices.Specialized.Testers.TesterPx.Enums;

namespace Telbetor.Devices.Specialized.Testers.TesterPx;

public class TesterPxResultParametersPort : ResultParametersPort
{
    public TesterPxResultParametersPort(int port)
    {
        // An int with no matching member still casts to Ports without error, but it then reaches
        // the switch default and throws. For example, the value of (int)Ports.K05 yields Address
        // 1, pin 4.
        SetPortParameters((Enums.Ports)port);
    }

    public TesterPxResultParametersPort(Enums.Ports port)
    {
        SetPortParameters(port);
    }

    private void SetPortParameters(Enums.Ports port)
    {
        // These defaults are set first so each case only overrides what differs. Cases that change
        // neither field stay writable on the processor steering address.
        this.ReadOnlyValue = false;
        Address = AddressProccesorSteering;
        switch (port)
        {
            // Processor ports use the raw pin index, so the numbering has gaps that no member uses
            // (0 to 1, 13 to 21, 24 to 27). Six of these ports (Closed_Det, Open_Det, E6, AdcDrdy,
            // In1, HvOc) are marked read-only.
            case Enums.Ports.Closed_Det: { NumberOfPort = (byte)2; ReadOnlyValue = true; break; }
            case Enums.Ports.Open_Det: { NumberOfPort = (byte)3; ReadOnlyValue = true; break; }
            case Enums.Ports.Hv_Out_En: { NumberOfPort = (byte)4; break; }

            case Enums.Ports._3F_PhDir: { NumberOfPort = (byte)5; break; }
            case Enums.Ports._3F_En: { NumberOfPort = (byte)6; break; }
            case Enums.Ports.Hv_Pwr_En: { NumberOfPort = (byte)7; break; }
            case Enums.Ports.E6: { NumberOfPort = (byte)8; ReadOnlyValue = true; break; }
            case Enums.Ports.Vd_On: { NumberOfPort = (byte)9; break; }
            case Enums.Ports.AdcDrdy: { NumberOfPort = (byte)10; ReadOnlyValue = true; break; }
            case Enums.Ports.AdcFreq: { NumberOfPort = (byte)11; break; }
            case Enums.Ports.Adc10x: { NumberOfPort = (byte)12; break; }
            case Enums.Ports.Buzzer: { NumberOfPort = (byte)22; break; }
            case Enums.Ports.In1: { NumberOfPort = (byte)23; ReadOnlyValue = true; break; }

            case Enums.Ports.Dir0: { NumberOfPort = (byte)28; break; }
            case Enums.Ports.HvOc: { NumberOfPort = (byte)29; ReadOnlyValue = true; break; }
            case Enums.Ports.HvOcReset: { NumberOfPort = (byte)30; break; }
            case Enums.Ports.AdcPwDown: { NumberOfPort = (byte)31; break; }

            // Address 0 holds sixteen pins, 0 to 15, in this order: S1 to S5, one free pin, then
            // K1, K2 and K30 to K37. None of them are read-only.
            case Enums.Ports.S1: { Address = (byte)0; NumberOfPort = (byte)0; break; }
            case Enums.Ports.S2: { Address = (byte)0; NumberOfPort = (byte)1; break; }
            case Enums.Ports.S3: { Address = (byte)0; NumberOfPort = (byte)2; break; }
            case Enums.Ports.S4: { Address = (byte)0; NumberOfPort = (byte)3; break; }
            case Enums.Ports.S5: { Address = (byte)0; NumberOfPort = (byte)4; break; }
            case Enums.Ports.Free_PCA0_P05: { Address = (byte)0; NumberOfPort = (byte)5; break; }

            case Enums.Ports.K1: { Address = (byte)0; NumberOfPort = (byte)6; break; }
            case Enums.Ports.K2: { Address = (byte)0; NumberOfPort = (byte)7; break; }
            case Enums.Ports.K30: { Address = (byte)0; NumberOfPort = (byte)8; break; }
            case Enums.Ports.K31: { Address = (byte)0; NumberOfPort = (byte)9; break; }
            case Enums.Ports.K32: { Address = (byte)0; NumberOfPort = (byte)10; break; }
            case Enums.Ports.K33: { Address = (byte)0; NumberOfPort = (byte)11; break; }
            case Enums.Ports.K34: { Address = (byte)0; NumberOfPort = (byte)12; break; }
            case Enums.Ports.K35: { Address = (byte)0; NumberOfPort = (byte)13; break; }
            case Enums.Ports.K36: { Address = (byte)0; NumberOfPort = (byte)14; break; }
            case Enums.Ports.K37: { Address = (byte)0; NumberOfPort = (byte)15; break; }

            // Address 1 holds K01 to K11 on pins 0 to 10, and five free pins on 11 to 15.
            case Enums.Ports.K01: { Address = (byte)1; NumberOfPort = (byte)0; break; }
            case Enums.Ports.K02: { Address = (byte)1; NumberOfPort = (byte)1; break; }
            case Enums.Ports.K03: { Address = (byte)1; NumberOfPort = (byte)2; break; }
            case Enums.Ports.K04: { Address = (byte)1; NumberOfPort = (byte)3; break; }
            case Enums.Ports.K05: { Address = (byte)1; NumberOfPort = (byte)4; break; }
            case Enums.Ports.K06: { Address = (byte)1; NumberOfPort = (byte)5; break; }
            case Enums.Ports.K07: { Address = (byte)1; NumberOfPort = (byte)6; break; }
            case Enums.Ports.K08: { Address = (byte)1; NumberOfPort = (byte)7; break; }
            case Enums.Ports.K09: { Address = (byte)1; NumberOfPort = (byte)8; break; }
            case Enums.Ports.K10: { Address = (byte)1; NumberOfPort = (byte)9; break; }
            case Enums.Ports.K11: { Address = (byte)1; NumberOfPort = (byte)10; break; }
            case Enums.Ports.Free_PCA1_P13: { Address = (byte)1; NumberOfPort = (byte)11; break; }
            case Enums.Ports.Free_PCA1_P14: { Address = (byte)1; NumberOfPort = (byte)12; break; }
            case Enums.Ports.Free_PCA1_P15: { Address = (byte)1; NumberOfPort = (byte)13; break; }
            case Enums.Ports.Free_PCA1_P16: { Address = (byte)1; NumberOfPort = (byte)14; break; }
            case Enums.Ports.Free_PCA1_P17: { Address = (byte)1; NumberOfPort = (byte)15; break; }
            // Any member not listed above, or an out-of-range cast value, ends here before Name
            // and Number are assigned.
            default: throw new NotImplementedException();
        }
        // Name is the member's identifier, such as "K05". Number is its integer value, so building
        // from an int n gives back Number n.
        Name = port.ToString();
        Number = (int)port;
    }
}
