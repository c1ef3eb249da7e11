/*
 * Prototype for measures with upper and lower limits but no time values. The limits are plain
 * settable properties, while TimeCurrent and TimeTotal throw ArgumentOutOfRangeException, and so
 * does the inherited Time.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes
{
    public abstract class MeasurePrototypeLimit : MeasurePrototype
    {
        public MeasurePrototypeLimit(byte[] frame) : base(frame)
        {
        }

        public override ushort TimeCurrent { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }
        public override ushort TimeTotal { get => throw new ArgumentOutOfRangeException(); protected set => throw new ArgumentOutOfRangeException(); }

        public override DeciPat LimitSetledUp { get; protected set; }
        public override DeciPat LimitSetledDown { get; protected set; }
    }
}
