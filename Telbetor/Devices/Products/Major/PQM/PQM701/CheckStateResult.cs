namespace Telbetor.Devices.Products.Major.PQM.PQM701
{
    /// <summary>
    /// State of the PQM-701 as answered to the 'OS' request; the fields follow the reply order.
    /// </summary>
    public class CheckStateResult
    {
        public byte MeterState { get; set; }
        public byte ActivePointNumber { get; set; }
        public ushort FreeMemory { get; set; }
        public uint NumberHiddenPoint { get; set; }
        public float SupplyVoltage { get; set; }
        /// <summary>
        /// 1 when the meter runs from the mains supply.
        /// </summary>
        public byte VoltageType { get; set; }
        public byte ChargingState { get; set; }
        public float Temperature { get; set; }
        public uint SerialNumber { get; set; }
    }
}
