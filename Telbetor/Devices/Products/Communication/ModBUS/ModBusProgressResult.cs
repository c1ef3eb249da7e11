namespace Telbetor.Devices.Products.Communication.ModBUS;

/// <summary>
/// State of the operation a Modbus meter runs: progress in percent, finished at 100.
/// </summary>
public class ModBusProgressResult
{
    public ushort OperationProgress { get; set; }

    public bool OperationFinish { get; set; }
}
