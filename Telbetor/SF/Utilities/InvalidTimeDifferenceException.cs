/*
 * Custom exception with no members of its own: each constructor forwards to the matching Exception
 * constructor, including the protected serialization one.
 */
namespace Telbetor.SF.Utilities
{
	[Serializable]
	public class InvalidTimeDifferenceException : Exception
	{
		public InvalidTimeDifferenceException()
		{ }

		public InvalidTimeDifferenceException(string message) : base(message)
		{ }

		public InvalidTimeDifferenceException(string message, Exception innerException) : base(message, innerException)
		{ }

		protected InvalidTimeDifferenceException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{ }
	}
}
