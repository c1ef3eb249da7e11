/*
 * Seals SerialPortMultiPlatform and passes both buffer sizes straight to its constructor.
 */
using Google.Protobuf;
using Telbetor.Hal.MultiPlatform;

namespace Telbetor.Hal;

public sealed class SerialPortHal : SerialPortMultiPlatform
{
    public SerialPortHal(int inputBufferSize,int outputBufferSize) : base(inputBufferSize, outputBufferSize) { }
}
