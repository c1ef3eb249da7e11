/*
 * Merges discovery results from a device made of several boards into one result. Each board is
 * queried once and virtual modules are skipped; in the bootloader-aware variant each board is also
 * checked for bootloader mode. When any board is in the bootloader, or the boards' software
 * versions differ, a placeholder result marked for update is returned instead of a real one.
 */
using JetBrains.Annotations;
using System.Linq;
using System.Collections.Generic;
using Telbetor.Devices.ElvaLix;

namespace Telbetor.Devices;

public class MultiDeviceDiscoveryHelper
{
    /// <summary>
    /// Passes only when merged discovery succeeded and the merged device name contains one of the
    /// known names, both compared without hyphens and in upper case. For example, "ab-12x" becomes
    /// "AB12X", which matches the known name "b-12".
    /// </summary>
    public static ControllerTestResult TestOpenedController([InstantHandle] IEnumerable<ICheckBootloaderMode> devices, bool allowSingleFakeBoard, IEnumerable<string> knownNames)
    {
        var deviceDiscoveryResult = ObtainDeviceDiscoveryParameters(devices, allowSingleFakeBoard);

        var systemDeviceName = deviceDiscoveryResult.DeviceName.Replace("-", "").ToUpper();
        
        var result = new ControllerTestResult
        {
            TestResult = deviceDiscoveryResult.OperationResult && knownNames.Any(knownName => systemDeviceName.Contains(knownName.Replace("-", "").ToUpper()))
        };

        if (result.TestResult)
        {
            result.TestMessage = $"{Properties.Resources.M_ConnectionSetWith} {deviceDiscoveryResult.DeviceName}, {deviceDiscoveryResult.SerialNumber}";
            return result;
        }

        result.TestMessage = deviceDiscoveryResult.ErrorMessage;
        return result;
    }


    public static DeviceDiscoveryResult ObtainDeviceDiscoveryParameters([InstantHandle] IEnumerable<ICheckBootloaderMode> devices, bool allowSingleFakeBoard)
    {
        // ToArray queries every board once. A failing bootloader check counts as not in
        // bootloader, while an exception from discovery itself propagates.
        var infos = devices.Select(x =>
        {
            var isVirtual = (x as IVirtualableModule)?.VirtualModule ?? false;
            var isBootloader = false;
            var info = new DeviceDiscoveryResult();
            
            if (!isVirtual)
            {
                info = x.ObtainDeviceDiscoveryParameters();

                try
                {
                    isBootloader = x.CheckBootloaderMode();
                }
                catch
                {
                    isBootloader = false;
                }
            }

            return (info, isBootloader, isVirtual);
        }).ToArray();

        var isBootloaderMode = infos.Any(x => x.isBootloader);
        var allOk = infos.All(x => x.Item1.OperationResult);
        var allOkWithVirtual = infos.All(x => x.Item1.OperationResult || x.isVirtual);
        var allOkMaybeFake = infos.All(x => x.Item1.HardwareVersion == "FAKE" || x.isVirtual);
        // This needs exactly one distinct software version among the real boards, so it is false
        // when there are no real boards.
        var allTheSame = infos.Where(x => !x.isVirtual).Select(x => x.Item1.SoftwareVersion).Distinct().Count() == 1;

        // After this, virtual modules no longer make the merged result fail.
        if (allowSingleFakeBoard)
        {
            allOk |= allOkWithVirtual;
        }

        // For example, two working boards that report versions 1.02 and 1.03 trigger an update
        // even though all discovery succeeded.
        var needUpdate = isBootloaderMode || ((!allTheSame && allOk));


        // At least one device is needed, because First throws on an empty sequence. By default the
        // first real board's result is used, or the first entry when every module is virtual.
        var firstInfos = infos.First();
        var result = infos.Where(x => !x.isVirtual).DefaultIfEmpty(firstInfos).First().info;
        if (needUpdate)
        {
            result = new DeviceDiscoveryResult();

            // The name comes from the first board if its discovery succeeded, else from the
            // second. The other fields are fixed markers, with FAKE hardware kept when every entry
            // is fake or virtual. Success is forced so that the caller goes on to the update.
            if (infos.Length > 1)
            {
                var secondaryInfo = infos.ElementAt(1);
                result.DeviceName = firstInfos.info.OperationResult
                    ? firstInfos.info.DeviceName
                    : secondaryInfo.info.DeviceName;
            }
            else
            {
                result.DeviceName = firstInfos.info.DeviceName;
            }

            result.SerialNumber = "UPDATE";
            result.SoftwareVersion = "x.xx";
            result.HardwareVersion = allOkMaybeFake ? "FAKE" : "xxxx";
            result.ErrorMessage = string.Empty;
            result.OperationResult = true;
        }
        else
        {
            result.OperationResult = allOk;
        }

        return result;
    }

    public static DeviceDiscoveryResult ObtainDeviceWithoutBootloaderDiscoveryParameters([InstantHandle] IEnumerable<ICheckBootloaderMode> devices, bool allowSingleFakeBoard)
    {
        // Same board scan as above but without the bootloader check, so no update result is ever
        // produced.
        var infos = devices.Select(x =>
        {
            var isVirtual = (x as IVirtualableModule)?.VirtualModule ?? false;
            var isBootloader = false;
            var info = new DeviceDiscoveryResult();

            if (!isVirtual)
            {
                info = x.ObtainDeviceDiscoveryParameters();
                isBootloader = false;
            }

            return (info, isBootloader, isVirtual);
        }).ToArray();

        var allOk = infos.All(x => x.Item1.OperationResult);
        var allOkWithVirtual = infos.All(x => x.Item1.OperationResult || x.isVirtual);

        if (allowSingleFakeBoard)
        {
            allOk |= allOkWithVirtual;
        }

        // The first real board's result is returned with its success replaced by the merged one.
        var result = infos.Where(x => !x.isVirtual).DefaultIfEmpty(infos.First()).First().info;
        result.OperationResult = allOk;
        return result;
    }
}
