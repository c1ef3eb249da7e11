/*
 * Declares the PAT805 product on the shared pattern. It is bound to PAT805SerialController, has
 * the fixed system id 12 and takes its display name from resources.
 */
using Telbetor.ComponentModel;


using proj = Telbetor.Devices.Products.Major.Properties.Resources;


namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT805
{
	/// <summary>
	/// Описывает уставку PAT805.
	/// </summary>
	[ComponentDataStoragePlace("PAT805")]
	public class PAT805 : PAT805Pattern<PAT805SerialController>
  {
    #region Overrides...
    public override int DeviceSystemId
    {
      get
      {
        return 12;
      }
    }
    public override string Name
    {
      get
      {
        return proj.PAT805;
      }
    }
    #endregion Overrides...
  }
}
