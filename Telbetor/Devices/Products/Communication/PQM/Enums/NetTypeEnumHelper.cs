/*
 * Answers, for a configuration point's mains type, whether the L1, L2, L3, LN and total channel
 * groups apply. Each static method switches on ConfigurationPoint.MainsType and returns a fixed
 * true or false from its own table. The methods share no state and can be called in any order. For
 * example, SplitPhases yields L1, L2, LN and total but not L3, while SinglePhaseDC yields only L1.
 */
using Telbetor.Devices.Products.Communication.PQM.Containers;

namespace Telbetor.Devices.Products.Communication.PQM.Enums
{
	public class NetTypeEnumHelper
	{
		/// <summary>
		/// True for every listed mains type except HighLegDelta, which returns false in all five
		/// methods of this class.
		/// </summary>
		public static bool IsPhaseL1(ConfigurationPoint configurationPoint)
		{
			// The discard arm throws IndexOutOfRangeException for any MainsType outside the
			// fifteen listed, such as an integer cast to Mains, rather than defaulting to false;
			// the same holds in every method here.
			return configurationPoint.MainsType switch
			{
				Mains.SinglePhase => true,
				Mains.SplitPhases => true,
				Mains.WyeN => true,
				Mains.Delta => true,
				Mains.Wye => true,
				Mains.DeltaAron => true,
				Mains.WyeAron => true,
				Mains.WyeWithoutUL2 => true,
				Mains.OpenDelta => true,
				Mains.Transducer4P => true,
				Mains.Transducer3P => true,
				Mains.Transducer2PT => true,
				Mains.HighLegDelta => false,
				Mains.SinglePhaseDC => true,
				Mains.DeltaDC => true,
				_ => throw new System.IndexOutOfRangeException()
			};
		}
		/// <summary>
		/// False only for SinglePhase, HighLegDelta and SinglePhaseDC; every other listed type
		/// gives true.
		/// </summary>
		public static bool IsPhaseL2(ConfigurationPoint configurationPoint)
		{
			return configurationPoint.MainsType switch
			{
				Mains.SinglePhase => false,
				Mains.SplitPhases => true,
				Mains.WyeN => true,
				Mains.Delta => true,
				Mains.Wye => true,
				Mains.DeltaAron => true,
				Mains.WyeAron => true,
				Mains.WyeWithoutUL2 => true,
				Mains.OpenDelta => true,
				Mains.Transducer4P => true,
				Mains.Transducer3P => true,
				Mains.Transducer2PT => true,
				Mains.HighLegDelta => false,
				Mains.SinglePhaseDC => false,
				Mains.DeltaDC => true,
				_ => throw new System.IndexOutOfRangeException()
			};
		}
		/// <summary>
		/// False for SinglePhase, SplitPhases, HighLegDelta, SinglePhaseDC and DeltaDC, and true
		/// for the rest.
		/// </summary>
		public static bool IsPhaseL3(ConfigurationPoint configurationPoint)
		{
			return configurationPoint.MainsType switch
			{
				Mains.SinglePhase => false,
				Mains.SplitPhases => false,
				Mains.WyeN => true,
				Mains.Delta => true,
				Mains.Wye => true,
				Mains.DeltaAron => true,
				Mains.WyeAron => true,
				Mains.WyeWithoutUL2 => true,
				Mains.OpenDelta => true,
				Mains.Transducer4P => true,
				Mains.Transducer3P => true,
				Mains.Transducer2PT => true,
				Mains.HighLegDelta => false,
				Mains.SinglePhaseDC => false,
				Mains.DeltaDC => false,
				_ => throw new System.IndexOutOfRangeException()
			};
		}
		/// <summary>
		/// True only for SinglePhase, SplitPhases, WyeN, WyeWithoutUL2 and Transducer4P; Wye,
		/// Delta, the Aron types, OpenDelta and the other transducer types give false.
		/// </summary>
		public static bool IsPhaseLN(ConfigurationPoint configurationPoint)
		{
			return configurationPoint.MainsType switch
			{
				Mains.SinglePhase => true,
				Mains.SplitPhases => true,
				Mains.WyeN => true,
				Mains.Delta => false,
				Mains.Wye => false,
				Mains.DeltaAron => false,
				Mains.WyeAron => false,
				Mains.WyeWithoutUL2 => true,
				Mains.OpenDelta => false,
				Mains.Transducer4P => true,
				Mains.Transducer3P => false,
				Mains.Transducer2PT => false,
				Mains.HighLegDelta => false,
				Mains.SinglePhaseDC => false,
				Mains.DeltaDC => false,
				_ => throw new System.IndexOutOfRangeException()
			};
		}
		/// <summary>
		/// Gives the same answer as IsPhaseL2 for every listed type: only SinglePhase, HighLegDelta
		/// and SinglePhaseDC return false.
		/// </summary>
		public static bool IsPhaseTotal(ConfigurationPoint configurationPoint)
		{
			return configurationPoint.MainsType switch
			{
				Mains.SinglePhase => false,
				Mains.SplitPhases => true,
				Mains.WyeN => true,
				Mains.Delta => true,
				Mains.Wye => true,
				Mains.DeltaAron => true,
				Mains.WyeAron => true,
				Mains.WyeWithoutUL2 => true,
				Mains.OpenDelta => true,
				Mains.Transducer4P => true,
				Mains.Transducer3P => true,
				Mains.Transducer2PT => true,
				Mains.HighLegDelta => false,
				Mains.SinglePhaseDC => false,
				Mains.DeltaDC => true,
				_ => throw new System.IndexOutOfRangeException()
			};
		}
	}
}
