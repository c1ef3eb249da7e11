/*
 * Gives HidMultiPlatform a sealed concrete type with a parameterless constructor, which Hid
 * instantiates.
 */
using Microsoft.Win32.SafeHandles;
using Telbetor.Data;
using Telbetor.Hal.MultiPlatform;
using Telbetor.IO.HidCommunication;

namespace Telbetor.Hal
{
    public sealed class HidHal:HidMultiPlatform
    {
        public HidHal():base()
        {
        }
    }
}
