/*
 * Names bits of a 64-bit global measurement flag word, of which the fields here use bits 0 to 31.
 * It groups related bits into masks for wire length, mains voltage and mains type, and turns a
 * flag value into readable text. The three Get...Text helpers narrow the input with one mask and
 * pass it to GlobalFlagsText. GlobalFlagsText reflects over this class's public static readonly
 * fields and collects the names of those that Flag<GlobalFlag>.Is accepts for the value. Any field
 * added here therefore becomes a candidate for the text output without further changes.
 */
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
    public static class MeasureFlagsGlobal
    {
        /// <summary>
        /// Bits are not assigned in declaration order: the wire group uses bits 6–10, 26 and 27,
        /// and no field here takes bit 19.
        /// </summary>
        public static readonly GlobalFlag LimitDown = new(1ul << 0, nameof(LimitDown));
        public static readonly GlobalFlag LimitUp = new(1ul << 1, nameof(LimitUp));
        public static readonly GlobalFlag MainsNeed = new(1ul << 2, nameof(MainsNeed));
        public static readonly GlobalFlag Freq60Hz = new(1ul << 3, nameof(Freq60Hz));
        public static readonly GlobalFlag TimeAdjustable = new(1ul << 4, nameof(TimeAdjustable));
        public static readonly GlobalFlag TimeInf = new(1ul << 5, nameof(TimeInf));
        public static readonly GlobalFlag WireL1_2m = new(1ul << 6, nameof(WireL1_2m));
        public static readonly GlobalFlag WireL5m = new(1ul << 7, nameof(WireL5m));
        public static readonly GlobalFlag WireL10m = new(1ul << 8, nameof(WireL10m));
        public static readonly GlobalFlag WireL20m = new(1ul << 9, nameof(WireL20m));
        public static readonly GlobalFlag WireLWS = new(1ul << 10, nameof(WireLWS));
        public static readonly GlobalFlag CableAev2_2m = new(1ul << 26, nameof(CableAev2_2m));
        public static readonly GlobalFlag SocketAev = new(1ul << 27, nameof(SocketAev));
        /// <summary>
        /// Combines the fields on bits 6–10, 26 and 27. Static initializers run in textual order,
        /// so this line must stay below CableAev2_2m and SocketAev. Placed above them, it would
        /// read fields that are not yet assigned.
        /// </summary>
        public static readonly GlobalFlag WireMask = WireL1_2m | WireL5m | WireL10m | WireL20m | WireLWS | SocketAev
                                                     | CableAev2_2m;
        public static readonly GlobalFlag Mains110V = new(1ul << 12, nameof(Mains110V));
        public static readonly GlobalFlag Mains220V = new(1ul << 13, nameof(Mains220V));
        public static readonly GlobalFlag Mains230V = new(1ul << 14, nameof(Mains230V));
        public static readonly GlobalFlag Mains240V = new(1ul << 15, nameof(Mains240V));
        public static readonly GlobalFlag Mains120V = new(1ul << 16, nameof(Mains120V));
        public static readonly GlobalFlag MainsTn = new(1ul << 18, nameof(MainsTn));
        public static readonly GlobalFlag MainsIt = new(1ul << 30, nameof(MainsIt));
        public static readonly GlobalFlag MainsTt = new(1ul << 31, nameof(MainsTt));
        /// <summary>
        /// Combines the fields on bits 18, 30 and 31, all declared above as the textual
        /// initialization order requires.
        /// </summary>
        public static readonly GlobalFlag MainsTypeMask = MainsTn | MainsIt | MainsTt;
        /// <summary>
        /// Combines bits 12–16: 110, 220, 230, 240 and 120 V, in that bit order, so 120 V sits on
        /// the highest bit.
        /// </summary>
        public static readonly GlobalFlag MainsMask = Mains110V | Mains220V | Mains230V | Mains240V | Mains120V;
        public static readonly GlobalFlag IkCalcUn = new(1ul << 21, nameof(IkCalcUn));
        public static readonly GlobalFlag UserSettings = new(1ul << 23, nameof(UserSettings));
        public static readonly GlobalFlag DebugAlwaysReady = new(1ul << 24, nameof(DebugAlwaysReady));
        public static readonly GlobalFlag TestNoEvaluate = new(1ul << 25, nameof(TestNoEvaluate));
        public static readonly GlobalFlag HazardWaitUser = new(1ul << 20, nameof(HazardWaitUser));
        public static readonly GlobalFlag CheckObject = new(1ul << 22, nameof(CheckObject));
        public static readonly GlobalFlag ForceReady = new(1ul << 28, nameof(ForceReady));
        public static readonly GlobalFlag HazardWaitConnectWires = new(1ul << 29, nameof(HazardWaitConnectWires));

        public static readonly GlobalFlag AdditionalParameter = new(1ul << 11, nameof(AdditionalParameter));
        public static readonly GlobalFlag AdditionalTimeParameters = new(1ul << 17, nameof(AdditionalTimeParameters));

        public static string GetMainsTypeText(GlobalFlag flags)
        {
            // Masking first drops every bit outside 18, 30 and 31 before the name lookup.
            return GlobalFlagsText(flags & MainsTypeMask);
        }

        public static string GetMainsVoltageText(GlobalFlag flags)
        {
            // Only bits 12–16 of the input reach the name lookup.
            return GlobalFlagsText(flags & MainsMask);
        }

        public static string GetWireLengthText(GlobalFlag flags)
        {
            // Only the wire bits 6–10, 26 and 27 reach the name lookup.
            return GlobalFlagsText(flags & WireMask);
        }

        public static string GlobalFlagsText(GlobalFlag flags)
        {
            // IsInitOnly keeps only readonly fields, and the argument given to GetValue is ignored
            // for static fields. The masks are readonly GlobalFlag fields too, so they are tested
            // like single flags and their names can appear in the result. Reflection does not
            // guarantee field order, so the order of names in the text is not fixed.
            return typeof(MeasureFlagsGlobal)
                   .GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
                   .Where(x => x.IsInitOnly)
                   .Where(x => x.GetValue(x) is GlobalFlag c && Flag<GlobalFlag>.Is(c, flags.Value))
                   .Select(x => x.Name)
                   .Map(x =>
                   {
                       // With no matching field this returns an empty string, because Aggregate
                       // without a seed throws on an empty sequence.
                       if (!x.Any()) return string.Empty;
                       // Joins with " ;" (space before the semicolon), so two matches give, for
                       // example, "MainsTn ;MainsIt".
                       return x.Aggregate((y, z) => y + " ;" + z);
                   });
        }
    }
}
