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
    }
}
