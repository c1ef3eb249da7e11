/*
 * Gives the byte width of each variable kind, for example 4 for ID_VAR_FLOAT and 2 for
 * ID_VAR_INT16.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
	public static class IdVarSizeDecoder
	{
		/// <summary>
		/// There is no entry for ID_VAR_TEXT or ID_VAR_WARNING, so reading those through the
		/// indexer throws KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<IdVarEnum, int> KeyValuePairs = new Dictionary<IdVarEnum, int>()
		{
			{ IdVarEnum.ID_VAR_FLOAT , 4 },
			{ IdVarEnum.ID_VAR_INT16 , 2 },
			{ IdVarEnum.ID_VAR_UINT16 , 2 },
			{ IdVarEnum.ID_VAR_INT8 , 1 },
			{ IdVarEnum.ID_VAR_UINT8 , 1 },
			{ IdVarEnum.ID_VAR_ERROR , 1 },
			{ IdVarEnum.ID_VAR_UINT32 , 4 },
			{ IdVarEnum.ID_VAR_EVENT , 1 },
			{ IdVarEnum.ID_VAR_MEASURE , 1 },
			{ IdVarEnum.ID_VAR_IN32 , 4 }
		};
	}
}
