/*
 * Abstract base exposing a byte Index that only derived decoders can set.
 */
using System;
using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.PQM
{
    abstract public class CalibrationChannelDecoder
    {
        public Byte  Index { get; protected set; }

        protected CalibrationChannelDecoder()
        {
        }
    }
}
