/*
 * Maps each variable kind to the CLR type its value is stored as.
 */
using System;
using System.Collections.Generic;

namespace Telbetor.Devices.ElvaLix.Containers
{
	public static class IdVarTypeEnumDecoder
	{
		/// <summary>
		/// ERROR, EVENT, MEASURE and WARNING all become byte, and TEXT becomes String. This table
		/// covers TEXT and WARNING, which the size table lacks. Widths there must match these
		/// types.
		/// </summary>
		public static readonly Dictionary<IdVarEnum, Type> KeyValuePairs = new Dictionary<IdVarEnum, Type>()
		{
			{ IdVarEnum.ID_VAR_FLOAT , typeof(float) },
			{ IdVarEnum.ID_VAR_INT16 , typeof(Int16) },
			{ IdVarEnum.ID_VAR_UINT16 , typeof(UInt16) },
			{ IdVarEnum.ID_VAR_INT8 , typeof(sbyte) },
			{ IdVarEnum.ID_VAR_UINT8 , typeof(byte) },
			{ IdVarEnum.ID_VAR_ERROR , typeof(byte) },
			{ IdVarEnum.ID_VAR_UINT32 , typeof(UInt32) },
			{ IdVarEnum.ID_VAR_EVENT , typeof(byte) },
			{ IdVarEnum.ID_VAR_MEASURE , typeof(byte) },
			{ IdVarEnum.ID_VAR_IN32 , typeof(Int32) },
			{ IdVarEnum.ID_VAR_TEXT , typeof(String) },
			{ IdVarEnum.ID_VAR_WARNING , typeof(byte) },
		};
	}
}
