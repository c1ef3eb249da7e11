/*
 * Declares the PAT806 product on the PAT805 pattern, with its own serial controller, the fixed
 * system id 21 and a display name from resources.
 */
using Telbetor.ComponentModel;


using proj = Telbetor.Devices.Products.Major.Properties.Resources;

namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT806
{
  [ComponentDataStoragePlace("PAT806")]
  public class PAT806 : PAT805Pattern<PAT806SerialController>
  {
    #region Overrides...
    public override int DeviceSystemId
    {
      get
      {
        return 21;
      }
    }
    public override string Name
    {
      get
      {
        return proj.PAT806;
      }
    }
    #endregion Overrides...
  }
}
