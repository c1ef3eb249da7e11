/*
 * Serial controller for PAT800 that adds nothing to PAT805PatternSerialController; its attributes
 * set its storage place, description key and when device access opens.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Communication;
using Telbetor.Devices.Communication.Exceptions;

using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.PAT.PAT805.PAT800
{
  [ComponentDataStoragePlace("PAT800SerialController")]
  [ComponentDescription("CID_PAT800SerialController")]
  [DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.AfterProductSelect)]
  public class PAT800SerialController : PAT805PatternSerialController
  {
    public PAT800SerialController()
    {
      
    }
  }
}
