namespace Telbetor.Devices.Products.Communication.PQM.Interfaces
{
    /// <summary>
    /// Interface of OutPuts operation
    /// </summary>
    public interface IOutPuts
    {
        /// <summary>
        /// Включение/выключение Буфера выхода на PQ для прибора PQM-750
        /// </summary>
        /// <param name="state">Включение/выключение</param>
        void SetOutputPqToOutputMeter(bool state);
    }
}
