/*
 * Stores the decoded values of a result frame in a Hashtable keyed by IdValueEnum.
 * ElvaLixContainerTools fills the table from the frame. Queries pick keys by exact id, by a
 * substring of the enum name, or by the variable kind of each id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Telbetor.Devices.ElvaLix.Containers
{
	public class PrototypeContainer
	{
		/// <summary>
		/// This empty table is replaced in the frame constructor. The parameterless constructor
		/// keeps it empty, so values must then come through AddIdValue.
		/// </summary>
		readonly Hashtable _containerResults = new Hashtable();
		public PrototypeContainer(byte[] resultFrame)
		{
			this._containerResults = ElvaLixContainerTools.CreateContainerContens(resultFrame);
		}
		public PrototypeContainer()
		{
		}
		/// <summary>
		/// Zwraca wartość ID_VALUE_XXX
		/// </summary>
		public object GetValue(IdValueEnum idValue)
		{
			// An id that is not in the table returns null, not an exception.
			return this._containerResults[idValue];
		}
		public T GetValue<T>(IdValueEnum idValue)
		{
			// The check needs an exact type match with no conversion. For example, asking for int
			// on an id declared as UInt32 throws ArgumentOutOfRangeException.
			if (ElvaLixContainerTools.GetType(idValue) != typeof(T))
				throw (new ArgumentOutOfRangeException());
			return (T)this._containerResults[idValue];
		}
		public bool Equal(IdValueEnum idValue) => GetIdValueList().Where(x => x == idValue).Any();
		public bool Contains(string patternIdValueEnum) => GetIdValueList(patternIdValueEnum).Any();
		/// <summary>
		/// Matching by substring means a pattern such as "ERROR" selects every stored id whose enum
		/// name contains that text.
		/// </summary>
		public List<IdValueEnum> GetIdValueList(string patternIdValueEnum) => GetIdValueList().Where(x => System.Enum.GetName(typeof(IdValueEnum), x).Contains(patternIdValueEnum)).Select(x => x).ToList();
		public List<IdValueEnum> GetIdValueList(IdVarEnum idVarEnum) => GetIdValueList().Where(x => ElvaLixContainerTools.GetIdVar(x) == idVarEnum).Select(x => x).ToList();
		public List<IdValueEnum> GetIdValueList() => _containerResults.Keys.Cast<IdValueEnum>().ToList();

		/// <summary>
		/// Dodaje ID_VALUE_IN i jego wartość
		/// </summary>
		public void AddIdValue(IdValueEnum idValueEnum, object value)
		{
			// Hashtable.Add throws ArgumentException when the id is already stored.
			this._containerResults.Add(idValueEnum, value);
		}
		public int Count => _containerResults.Count;
		public Hashtable ContainerResults => _containerResults;
	}
}
