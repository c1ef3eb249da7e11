/*
 * Wraps a ulong charging bit value in the Flag base type and adds bitwise and conversion
 * operators, so flags can be combined and tested like plain integers.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    public class ChargingFlag : Flag<ChargingFlag>
    {
        /// <summary>
        /// Through CallerMemberName, a flag created in a static field initializer gets that field's
        /// name, while one created inside an operator gets the operator's member name.
        /// </summary>
        public ChargingFlag(ulong value, [System.Runtime.CompilerServices.CallerMemberName] string name = "", ulong? mask = null)
            : base(value, name, mask)
        {
        }

        public static ChargingFlag operator |(ChargingFlag left, ChargingFlag right)
        {
            return new ChargingFlag(left.Value | right.Value);
        }

        public static ChargingFlag operator &(ChargingFlag left, ChargingFlag right)
        {
            return new ChargingFlag(left.Value & right.Value);
        }

        /// <summary>
        /// This implicit conversion lets DebugCharging test bits with expressions such as Flags
        /// &amp; CHARGING_FLAG_ACU_DISCONNECTED, where the byte operand is widened to ulong.
        /// </summary>
        public static implicit operator ulong(ChargingFlag flag)
        {
            return flag.Value;
        }

        public static explicit operator ChargingFlag(ulong value)
        {
            return new ChargingFlag(value);
        }
    }
}
