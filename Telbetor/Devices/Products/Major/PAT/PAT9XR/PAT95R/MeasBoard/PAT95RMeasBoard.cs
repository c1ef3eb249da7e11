/*
 * Declares the PAT95R measurement board on the PAT9XR measure board pattern, adding only its
 * device id and display name.
 */
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Major.Properties;

namespace Telbetor.Devices.Products.Major.PAT.PAT9XR.PAT95R.MeasBoard
{
    [ComponentDataStoragePlace("PAT95RMB")]
    public class PAT95RMeasBoard : PAT9XRMeasBoardPattern<PAT95RMeasBoardSerialController>
    {
        public override int DeviceSystemId
        {
            get
            {
                // Shared with PAT95RChargerUsbBoard.
                return 143;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.PAT95R;
            }
        }
    }
}
