/*
 * Holds two string constants that other code uses as fixed markers.
 */
namespace Telbetor.Devices.ElvaLix.Containers
{
	public static class ElvaLixConsts
	{
		static public string Fake{get{return "FAKE";}}
		static public string Update { get { return "UPDATE";} }
	}
}
