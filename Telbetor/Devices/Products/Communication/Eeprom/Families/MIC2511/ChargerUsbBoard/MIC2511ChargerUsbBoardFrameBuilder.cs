/*
 * Builds request frames for the charger USB board on top of the ElvaLix frame format. Each method
 * puts one ASCII command letter, plus an argument byte in two cases, into an array and passes it
 * to the inherited ResultFrameCreator. The two address overrides give the base class node address
 * 0x01 and receiver address 0x02. Command letters are case-sensitive: 'T' and 't' are different
 * triggers, and 'A' and 'a' are different commands.
 */
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

/// <summary>
/// MIC2511 frame builder.
/// </summary>
public class MIC2511ChargerUsbBoardFrameBuilder : ElvaLixFrameBuilder
{

    protected override byte IBProtocolNodeOwnAddress
    {
        get
        {
            return 0x01;
        }
    }

    protected override byte IBProtocolReceiverAddress
    {
        get
        {
            return 0x02;
        }
    }

    internal byte[] CreateFetchingNvmDataFromStUsbModule()
    {
        var commandBytes = new[]
        {
            (byte)'U'
        };
        return ResultFrameCreator(commandBytes);
    }

    /// <summary>
    /// The 'A' command carries the requested line state byte, unlike 'a', which asks for status
    /// without an argument.
    /// </summary>
    internal byte[] CreateAccPwrLineControl(byte bState)
    {
        var commandBytes = new[]
        {
            (byte)'A', bState,
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateAutoisoGetFirmwareVersion()
    {
        var commandBytes = new[]
        {
            (byte)'v'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateAutoisoRemoteTrigger()
    {
        var commandBytes = new[]
        {
            (byte)'t'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateCuBoardRemoteTrigger()
    {
        var commandBytes = new[]
        {
            (byte)'T'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateAccPwrLinesStatus()
    {
        var commandBytes = new[]
        {
            (byte)'a'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateFetchingOthrDataFromStUsbModule()
    {
        var commandBytes = new[]
        {
            (byte)'W'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateStUsbPowerStatus()
    {
        var commandBytes = new[]
        {
            (byte)'P'
        };
        return ResultFrameCreator(commandBytes);
    }

    internal byte[] CreateFetchingParametersFromChargeController()
    {
        var commandBytes = new[]
        {
            (byte)'C'
        };
        return ResultFrameCreator(commandBytes);
    }

    /// <summary>
    /// The 'B' command is followed by the smart battery's SMBus address byte.
    /// </summary>
    internal byte[] CreateFetchingParametersFromSmartBattery(byte smbusAddress)
    {
        var commandBytes = new[]
        {
            (byte)'B', smbusAddress,
        };
        return ResultFrameCreator(commandBytes);
    }
}
