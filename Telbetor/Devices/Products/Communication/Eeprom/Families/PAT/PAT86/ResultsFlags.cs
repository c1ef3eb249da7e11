/*
 * Defines named result bits for meter results, as ResultFlag fields, and turns a combined result
 * value back into readable text. ResultsText finds flags by reflection: it takes every public
 * static readonly ResultFlag field except IntLF, keeps those that Flag<ResultFlag>.Is reports for
 * the value, removes unsupported names and joins the rest with " ;". The two list properties build
 * a new fixed list on each access and are not fields, so reflection never picks them up. Several
 * fields share a value, for example IecNoContN and VaristorBreakdown (both 2), IBreakdown and
 * PhaseL2 (both 0x100), and RpeAutozeroOn and RcontAutoStartReady (both 0x40).
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Utilities;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86
{
	/// <summary>
	/// swietnie mapuje sie do:
	/// - \Pat3\VIEW\BINARY\VIEW_BUS.C :: result_flag
	/// - \Pat96\VIEW\BINARY\VIEW_BUS.cs
	/// </summary>
	public static class ResultsFlags
	{
		public static List<ResultFlag> ResultsFlagsForFakePat9x => new List<ResultFlag>
		{
			IecLnInv,
			IecNoContN,
			IecNoContL,
			IecContLToN,

			ObjectDisconnected,
			ObjectShortCircuit,
			RpeAutozeroOn,
			RisoCurrentLimit
		};

        public static List<ResultFlag> ResultsFlagsForFakeEvse => new List<ResultFlag>
        {
            PhaseConsistent,
            PhaseOpposite,
            Noise,
            VaristorBreakdown,
            SparkGapBreakdown,
        };

        /// <summary>
        /// These overloads fold the flags into one ulong with FlagHelpers.OrAsUlong, or take the
        /// value directly, and exclude nothing.
        /// </summary>
        public static string ResultsText(params ResultFlag[] flags)
		{
			return ResultsText(FlagHelpers.OrAsUlong(flags), new List<ResultFlag>());
		}

		public static string ResultsText(IEnumerable<ResultFlag> flags)
		{
			return ResultsText(FlagHelpers.OrAsUlong(flags), new List<ResultFlag>());
		}

		public static string ResultsText(ulong results)
		{
			return ResultsText(results, new List<ResultFlag>());
		}

		public static string ResultsText(ulong results, List<ResultFlag> notSupportedFlags)
		{
			// GetValue ignores its argument for static fields. Except also removes duplicate
			// names. An empty result gives an empty string, not null, and the order of names
			// follows whatever order GetFields returns.
			return
				typeof (ResultsFlags).GetFields(BindingFlags.Public | BindingFlags.Static)
					.Where(x => x.IsInitOnly)
					.Where(x => x.Name != nameof(IntLF))
					.Where(x => {
						var flag = x.GetValue(x) as ResultFlag;
						return flag != null && Flag<ResultFlag>.Is(flag, results);
					})
					.Select(x => x.Name)
					.Except(notSupportedFlags.Select(x => x.Name))
					.Map(x => x.Any() ? x.Aggregate((y, z) => y + " ;" + z) : string.Empty);
		}

		/// <summary>
		/// Values from 1 to 128 are single bits that the fake PAT9x list combines. Later fields
		/// reuse some of these values, so flags built with the same number cannot be told apart by
		/// value.
		/// </summary>
		public static readonly ResultFlag IecLnInv = new ResultFlag(1, nameof(IecLnInv));
		public static readonly ResultFlag IecNoContN = new ResultFlag(2, nameof(IecNoContN));
		public static readonly ResultFlag IecNoContL = new ResultFlag(4, nameof(IecNoContL));
		public static readonly ResultFlag IecContLToN = new ResultFlag(8, nameof(IecContLToN));
		public static readonly ResultFlag ObjectDisconnected = new ResultFlag(16, nameof(ObjectDisconnected));
		public static readonly ResultFlag ObjectShortCircuit = new ResultFlag(32, nameof(ObjectShortCircuit));
		public static readonly ResultFlag RpeAutozeroOn = new ResultFlag(64, nameof(RpeAutozeroOn));
		public static readonly ResultFlag RisoCurrentLimit = new ResultFlag(128, nameof(RisoCurrentLimit));
		public static readonly ResultFlag IBreakdown = new ResultFlag(0x0000100, nameof(IBreakdown));

        /// <summary>
        /// These reuse 2 and 4, the values of IecNoContN and IecNoContL, so one set bit can select
        /// names from both groups.
        /// </summary>
        public static readonly ResultFlag VaristorBreakdown = new ResultFlag(0x0000002, nameof(VaristorBreakdown));
        public static readonly ResultFlag SparkGapBreakdown = new ResultFlag(0x0000004, nameof(SparkGapBreakdown));
        public static readonly ResultFlag RcontAutoStartReady = new ResultFlag(0x0000040, nameof(RcontAutoStartReady));

        public static readonly ResultFlag PhaseL1 = new ResultFlag(0x0000080, nameof(PhaseL1));
        public static readonly ResultFlag PhaseL2 = new ResultFlag(0x0000100, nameof(PhaseL2));
        public static readonly ResultFlag PhaseL3 = new ResultFlag(0x0000200, nameof(PhaseL3));

        public static readonly ResultFlag PhaseConsistent = new ResultFlag(0x0000400, nameof(PhaseConsistent));
        public static readonly ResultFlag PhaseOpposite = new ResultFlag(0x0000800, nameof(PhaseOpposite));
        public static readonly ResultFlag RsTooHigh = new ResultFlag(0x0001000, nameof(RsTooHigh));
        public static readonly ResultFlag RhTooHigh = new ResultFlag(0x0002000, nameof(RhTooHigh));
        public static readonly ResultFlag ErrorTooHigh = new ResultFlag(0x0004000, nameof(ErrorTooHigh));

        /// <summary>
        /// Values are not declared in bit order; for example, IntLF (0x40000) comes before
        /// LoopLNInv (0x8000), and Indefinable (0x10000) comes after InProgress.
        /// </summary>
        public static readonly ResultFlag IntLF = new ResultFlag(0x0040000, nameof(IntLF));
        public static readonly ResultFlag LoopLNInv = new ResultFlag(0x0008000, nameof(LoopLNInv));
        public static readonly ResultFlag DontContinueMeasure = new ResultFlag(0x0080000, nameof(DontContinueMeasure));
        public static readonly ResultFlag Interrupted = new ResultFlag(0x0100000, nameof(Interrupted));
        public static readonly ResultFlag Noise = new ResultFlag(0x0200000, nameof(Noise));

        public static readonly ResultFlag LN = new ResultFlag(0x0400000, nameof(LN));
        public static readonly ResultFlag LL = new ResultFlag(0x0800000, nameof(LL));
        public static readonly ResultFlag Pass = new ResultFlag(0x1000000, nameof(Pass));
        public static readonly ResultFlag Fail = new ResultFlag(0x2000000, nameof(Fail));
        public static readonly ResultFlag Limit = new ResultFlag(0x4000000, nameof(Limit));
        public static readonly ResultFlag InProgress = new ResultFlag(0x8000000, nameof(InProgress));
        public static readonly ResultFlag Indefinable = new ResultFlag(0x0010000, nameof(Indefinable));
        public static readonly ResultFlag RxRcontAutozeroOn = new ResultFlag(0x10000000, nameof(RxRcontAutozeroOn));
        public static readonly ResultFlag LimitI = new ResultFlag(0x20000000, nameof(LimitI));
        public static readonly ResultFlag Hile = new ResultFlag(0x40000000, nameof(Hile));
        public static readonly ResultFlag Empty = new ResultFlag(0x80000000, nameof(Empty));
    }
}
