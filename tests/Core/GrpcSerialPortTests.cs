using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Grpc.Core;
using Telbetor.Hal.GrpcSerialPort;
using Telbetor.IO.SerialCommunication;
using Xunit;

namespace Telbetor.Tests.Core
{
    public class GrpcSerialPortTests
    {
        // Mono's HttpClient has no HTTP/2, so the client cannot call the stand-in service either
        // ("Bad gRPC response. Response protocol downgraded to HTTP/1.1."): only the path where the
        // service cannot be called is tested, against an address of this machine nobody serves.
        [Fact]
        public void RemotePortWhoseServiceCannotBeCalledReadsClosed()
        {
            var address = SerialPortHelpers.RemoteAddress;
            SerialPortHelpers.RemoteAddress = "127.0.0.2";
            try
            {
                using (var hal = new GrpcSerialPortHal(16, 16) { PortName = "/tmp/ttyRemote" })
                {
                    Assert.Throws<RpcException>(() => hal.Open());
                    Assert.False(hal.IsOpen);
                    Assert.Throws<PortClosedException>(() => hal.Write(1));
                    Assert.Throws<PortClosedException>(() => hal.Read(1, 0));
                    Assert.Equal(new[] { string.Empty }, GrpcSerialPortHal.GetPortNames());
                }
            }
            finally
            {
                SerialPortHelpers.RemoteAddress = address;
            }
        }

        // The finalizer runs on the collector's thread, so it must make no remote call: a service
        // listening on the remote address sees no connection from a port that was never disposed.
        [Fact]
        public void RemotePortLeftUndisposedMakesNoRemoteCallWhenFinalized()
        {
            var address = SerialPortHelpers.RemoteAddress;
            SerialPortHelpers.RemoteAddress = "127.0.0.3";
            var service = new TcpListener(IPAddress.Parse("127.0.0.3"), 5000);
            service.Start();
            try
            {
                LeaveUndisposed();
                GC.Collect();
                GC.WaitForPendingFinalizers();

                Assert.False(service.Pending());
            }
            finally
            {
                service.Stop();
                SerialPortHelpers.RemoteAddress = address;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LeaveUndisposed() => new GrpcSerialPortHal(16, 16);
    }
}
