/*
 * Generator signal kinds whose display text comes from LocalizedDescription, keyed by an "M_"
 * resource name in Resources; values run 0 to 5, starting at AcConsistent.
 */
using Telbetor.Data;

using Telbetor.Devices.Specialized.Testers.TesterPx.Properties;

namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	public enum GeneratorSignals
	{
		/// <summary>
		/// Key strings are separate from member names, so renaming a member does not change its
		/// resource key.
		/// </summary>
		[LocalizedDescription("M_AcConsistent", typeof(Resources))]
		AcConsistent = 0,   // Active
		[LocalizedDescription("M_AcOpposite", typeof(Resources))]
		AcOpposite,         // Passive
		[LocalizedDescription("M_DcPlus", typeof(Resources))]
		DcPlus,
		[LocalizedDescription("M_DcMinus", typeof(Resources))]
		DcMinus,
		[LocalizedDescription("M_AcR", typeof(Resources))]
		AcR,
		[LocalizedDescription("M_AcL", typeof(Resources))]
		AcL
	}
}
