using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Emc
{
    /// <summary>
    /// A test kind plus the flag bits a device test must have set to count as a match.
    /// </summary>
    public class MeasurePattern
    {
        /// <summary>
        /// With no separate mask given, the mask equals the required flags; with no flags given,
        /// none are required.
        /// </summary>
        public MeasurePattern(MeasureType functionType, ulong flagsType = 0)
        {
            FunctionType = functionType;
            FlagsType = flagsType;
            FlagsTypeMask = flagsType;
        }

        public MeasurePattern(MeasureType functionType, ulong flagsType, ulong flagsTypeMask)
        {
            FunctionType = functionType;
            FlagsType = flagsType;
            FlagsTypeMask = flagsTypeMask;
        }

        public MeasureType FunctionType { get; private set; }

        public ulong FlagsType { get; private set; }

        /// <summary>
        /// Stored but not read by the matching in Pat86EmcController, which tests only FlagsType.
        /// </summary>
        public ulong FlagsTypeMask { get; private set; }
    }
}
