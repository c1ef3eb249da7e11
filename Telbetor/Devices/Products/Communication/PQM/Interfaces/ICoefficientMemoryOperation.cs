namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Interface for coefficient memory operations
    /// </summary>
    public interface ICoefficientMemoryOperation
    {
        /// <summary>
        /// Load coefficients
        /// </summary>
        byte[] LoadCoefficients();

        /// <summary>
        /// Write coefficients in PQM memory
        /// </summary>
        void WriteCoefficients(byte[] coefficients);

        /// <summary>
        /// Get address of coefficient
        /// </summary>
        ushort GetMemoryLocation(string parameterName);

        /// <summary>
        /// Check exists coefficient and get address of coefficient
        /// </summary>
        bool TryGetMemoryLocation(string parameterName, out ushort location);
    }
}
