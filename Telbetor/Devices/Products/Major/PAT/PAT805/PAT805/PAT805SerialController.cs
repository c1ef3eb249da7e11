/*
 * Serial controller for PAT805 with no members of its own, so all behaviour comes from
 * PAT805PatternSerialController; its attributes set storage place, description key and access
 * time.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;

using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT805
{
  [ComponentDataStoragePlace("PAT805SerialController")]
  [ComponentDescription("CID_PAT805SerialController")]
  [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterProductSelect)]
  public class PAT805SerialController : PAT805PatternSerialController
  {
    public PAT805SerialController()
    {
      
    }
  }
}
