// Server side of the library's SerialPortService client (generated without a server): binds the
// stand-in to the same method descriptions; ASP.NET Core calls the stand-in's virtual method of each name.
using Grpc.Core;

namespace SerialPortGrpc
{
    public static partial class SerialPortService
    {
        /// <summary>
        /// Every handler is null even when a service is passed, where the generated binder wraps
        /// that service's methods; only the method descriptions reach the binder.
        /// </summary>
        public static void BindService(ServiceBinderBase binder, SerialPortServiceStandIn service)
        {
            binder.AddMethod(__Method_OpenSerialPort, (UnaryServerMethod<OpenSerialPortRequest, OperationStatus>)null);
            binder.AddMethod(__Method_CloseSerialPort, (UnaryServerMethod<CloseSerialPortRequest, OperationStatus>)null);
            binder.AddMethod(__Method_Write, (UnaryServerMethod<WriteRequest, OperationStatus>)null);
            binder.AddMethod(__Method_ListAvailableSerialPorts, (UnaryServerMethod<Empty, ListAvailableSerialPortsResponse>)null);
            binder.AddMethod(__Method_ReadData, (UnaryServerMethod<ReadDataRequest, ReadDataResponse>)null);
            binder.AddMethod(__Method_SetPortProperties, (UnaryServerMethod<SetPortPropertiesRequest, OperationStatus>)null);
            binder.AddMethod(__Method_GetPortProperties, (UnaryServerMethod<Empty, PortPropertiesResponse>)null);
            binder.AddMethod(__Method_DiscardInBuffer, (UnaryServerMethod<Empty, OperationStatus>)null);
            binder.AddMethod(__Method_DiscardOutBuffer, (UnaryServerMethod<Empty, OperationStatus>)null);
            binder.AddMethod(__Method_IsOpen, (UnaryServerMethod<Empty, IsOpenResponse>)null);
            binder.AddMethod(__Method_DisposeAll, (UnaryServerMethod<Empty, OperationStatus>)null);
            binder.AddMethod(__Method_Dispose, (UnaryServerMethod<Empty, OperationStatus>)null);
        }
    }
}
