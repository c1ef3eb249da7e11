/*
 * Declares what a background procedure controller must also offer: opening and closing access, and
 * running parameterless order callbacks that report a boolean result.
 */
using Telbetor.ComponentModel;

namespace SerialPortDeviceUpgradeToolTemplate
{
    public delegate void OrderDelegate();
    public interface IOrder : IBackgroundProcedureController
    {
        void OpenAccess();
        void CloseAccess();
        bool OrderExecutor(OrderDelegate order);
        bool SafeExecutor(OrderDelegate mainOrder, OrderDelegate exceptionSafeOrder, OrderDelegate safeFinally);
    }
}
