using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

/// <summary>
/// MIC2511 frame builder.
/// </summary>
public class MIC2511ChargerUsbBoardFrameBuilder : ElvaLixFrameBuilder
{

    /// <summary>
    /// Node addresses used in every frame: this side is node 0x01 and the board is 0x02.
    /// </summary>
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

    /// <summary>
    /// Each command is a one-letter ASCII identifier, sometimes followed by one parameter byte, and
    /// then wrapped by ResultFrameCreator. The letters are case-sensitive: 'U'/'W', 'A'/'a' and
    /// 't'/'T' are different commands.
    /// </summary>
    internal byte[] CreateFetchingNvmDataFromStUsbModule()
    {
        var situationIdByteArray = new[]
        {
            (byte)'U'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    /// <summary>
    /// bState is sent unchanged as the second payload byte.
    /// </summary>
    internal byte[] CreateAccPwrLineControl(byte bState)
    {
        var situationIdByteArray = new[]
        {
            (byte)'A', bState,
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateAutoisoGetFirmwareVersion()
    {
        var situationIdByteArray = new[]
        {
            (byte)'v'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateAutoisoRemoteTrigger()
    {
        var situationIdByteArray = new[]
        {
            (byte)'t'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateCuBoardRemoteTrigger()
    {
        var situationIdByteArray = new[]
        {
            (byte)'T'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateAccPwrLinesStatus()
    {
        var situationIdByteArray = new[]
        {
            (byte)'a'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateFetchingOthrDataFromStUsbModule()
    {
        var situationIdByteArray = new[]
        {
            (byte)'W'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateStUsbPowerStatus()
    {
        var situationIdByteArray = new[]
        {
            (byte)'P'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    internal byte[] CreateFetchingParametersFromChargeController()
    {
        var situationIdByteArray = new[]
        {
            (byte)'C'
        };
        return ResultFrameCreator(situationIdByteArray);
    }

    /// <summary>
    /// smbusAddress picks which battery on the SMBus the board queries. It follows 'B' in the
    /// payload.
    /// </summary>
    internal byte[] CreateFetchingParametersFromSmartBattery(byte smbusAddress)
    {
        var situationIdByteArray = new[]
        {
            (byte)'B', smbusAddress,
        };
        return ResultFrameCreator(situationIdByteArray);
    }
}
