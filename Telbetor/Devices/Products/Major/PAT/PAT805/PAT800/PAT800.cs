/*
 * Declares the PAT800 product on the shared PAT805 pattern. It is bound to its own serial
 * controller, has the fixed system id 5 and takes its display name from resources.
 */
using Telbetor.ComponentModel;


using proj = Telbetor.Devices.Products.Major.Properties.Resources;

namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT800
{
	/// <summary>
	/// Описывает PAT800.
	/// </summary>
	[ComponentDataStoragePlace("PAT800")]
  public class PAT800 : PAT805Pattern<PAT800SerialController>
  {
    #region Overrides...
    public override int DeviceSystemId
    {
      get
      {
        return 5;
      }
    }
    public override string Name
    {
      get
      {
        return proj.PAT800;
      }
    }
    #endregion Overrides...
  }
}
