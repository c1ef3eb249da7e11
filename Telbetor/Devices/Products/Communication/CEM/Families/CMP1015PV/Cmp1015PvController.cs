using System;
using System.Threading;
using System.Threading.Tasks;
using Telbetor.Devices.ElvaLix;
using Telbetor.Devices.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Commands;
using Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV.Enums;
using Telbetor.Hal;

namespace Telbetor.Devices.Products.Communication.CEM.Families.CMP1015PV;

/// <summary>
/// Controller of the clamp meter over Bluetooth LE: the meter is found by its advertised name, its
/// measurement frames arrive as notifications and are decoded into Measurements (main value and
/// function); a virtual meter produces the same frames locally.
/// </summary>
public abstract class Cmp1015PvController<TFrameDecoder, TFrameBuilder> : ParameterizedDeviceController<NoneControllerSettings>, IVirtualableModule, IVirtualCemMeasureFunction
    where TFrameDecoder : Cmp1015PvFrameDecoder, new()
    where TFrameBuilder : Cmp1015PvFrameBuilder, new()
{
    public const string AdvertisedName = "CMP-1015-PV";
    public const string ServiceUuid = "0000fff0-0000-1000-8000-00805f9b34fb";
    public const string NotifyUuid = "0000fff4-0000-1000-8000-00805f9b34fb";
    public const string WriteUuid = "0000fff3-0000-1000-8000-00805f9b34fb";

    private readonly TFrameDecoder _decoder = new TFrameDecoder();
    private readonly TFrameBuilder _builder = new TFrameBuilder();
    private Action<string> _measureObtained;
    private Action<bool> _connectedChanged;
    private IBleDevice _device;
    private object _service;
    private TaskCompletionSource<bool> _frameReceived = new TaskCompletionSource<bool>();

    public bool VirtualModule { get; set; }

    /// <summary>
    /// The radio the meter is reached through.
    /// </summary>
    public IBle Ble { get; set; } = new Ble();

    public MeasurementsContainer Measurements { get; } = new MeasurementsContainer(Array.Empty<byte>());

    /// <summary>
    /// measureObtained gets each decoded reading as text, connectedChanged the link state.
    /// </summary>
    public void AttachCommunication(Action<string> measureObtained, Action<bool> connectedChanged)
    {
        _measureObtained = measureObtained;
        _connectedChanged = connectedChanged;
    }

    public void VirtualSetDmmMeasureFunction(DmmMeasureFunction dmmMeasureFunction, float mainMeasurement)
    {
        if (VirtualModule)
        {
            OnFrame(_builder.CreateMeasurementFrame(dmmMeasureFunction, mainMeasurement));
        }
    }

    /// <summary>
    /// Asks the meter for a reading and waits up to timeoutMs for a measurement frame; true when
    /// one arrived. A virtual meter always answers.
    /// </summary>
    public async Task<bool> PingAsync(int timeoutMs)
    {
        if (VirtualModule)
        {
            return true;
        }

        using var cancellation = new CancellationTokenSource(timeoutMs);
        try
        {
            if (_service == null)
            {
                await ConnectAsync(cancellation.Token);
            }

            _frameReceived = new TaskCompletionSource<bool>();
            await Ble.WriteToCharacteristicsAsync(_service, _builder.CreatePingFrame(), WriteUuid, cancellation.Token);
            return await Task.WhenAny(_frameReceived.Task, Task.Delay(timeoutMs)) == _frameReceived.Task;
        }
        catch (Exception exception) when (exception is OperationCanceledException || exception is InvalidOperationException)
        {
            return false;
        }
    }

    public override string ValidateSettings() => string.Empty;

    public override bool ApplySettings() => true;

    /// <summary>
    /// The meter is connected on the first ping, so opening only keeps the user interface.
    /// </summary>
    public override bool OpenAccess(IDeviceControllerUserInterface userInterface)
    {
        UserInterface = userInterface;
        return true;
    }

    public override bool CloseAccess(IDeviceControllerUserInterface userInterface)
    {
        _device?.DisconnectAsync().GetAwaiter().GetResult();
        _device = null;
        _service = null;
        return true;
    }

    private async Task ConnectAsync(CancellationToken token)
    {
        var address = await Ble.FindDeviceAddresAsync(token, AdvertisedName, short.MinValue);
        _device = await Ble.DeviceFromBluetoothAddressAsync(address)
                  ?? throw new InvalidOperationException(AdvertisedName + " not found.");
        _device.ConnectedChangedHandler = connected => _connectedChanged?.Invoke(connected);
        _service = await _device.GetServiceAsync(ServiceUuid, 3000)
                   ?? throw new InvalidOperationException(AdvertisedName + " has no measurement service.");
        await Ble.SubscribeToCharacteristicsAsync(_service, NotifyUuid, OnFrame, token);
        _connectedChanged?.Invoke(true);
    }

    private void OnFrame(byte[] frame)
    {
        if (!_decoder.TryDecode(frame, out var function, out var value))
        {
            return;
        }

        Measurements.AddToContainer(IdValueEnum.ID_VALUE_FLOAT_MAIN_VALUE, value);
        Measurements.AddToContainer(IdValueEnum.ID_VALUE_UINT8_KNOB_POSITION, (byte)function);
        _measureObtained?.Invoke(_decoder.ToText(function, value));
        _frameReceived.TrySetResult(true);
    }
}
