// Stand-in for the remote serial-port service: SerialPortServiceStandIn [port] serves the serial
// lines of this machine (device files such as a socat pty) over gRPC on 127.0.0.1 (default 5000).
using Grpc.Core;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using SerialPortGrpc;

var builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.Services.AddGrpc();
builder.Services.AddSingleton<SerialPortServiceStandIn>();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(System.Net.IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 5000,
    listen => listen.Protocols = HttpProtocols.Http2));
var app = builder.Build();
app.MapGrpcService<SerialPortServiceStandIn>();
Console.WriteLine("listening");
app.Run();
