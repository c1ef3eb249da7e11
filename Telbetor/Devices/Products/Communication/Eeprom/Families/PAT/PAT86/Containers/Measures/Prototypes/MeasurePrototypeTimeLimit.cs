/*
 * Prototype for measures that carry both the time values and the upper and lower limits, all as
 * plain properties set by the subclass constructor.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.Measures.Prototypes
{
    public abstract class MeasurePrototypeTimeLimit : MeasurePrototype
    {
        public MeasurePrototypeTimeLimit(byte[] frame) : base(frame)
        {
        }

        public override ushort TimeCurrent { get; protected set; }
        public override ushort TimeTotal { get; protected set; }

        public override DeciPat LimitSetledUp { get; protected set; }
        public override DeciPat LimitSetledDown { get; protected set; }
    }
}
