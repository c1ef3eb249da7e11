/*
 * Reads bit and scale values per channel as float, gets or sets A/B coefficients per channel, and
 * lists the channels.
 */
using System;

namespace Telbetor.Devices.CrossDevice.Interfaces;

public interface IVoltagesMeasures
{
    float GetVoltageBit(byte canal);

    float GetVoltageScale(byte canal);

    void GetCoefficients(byte canal, out double coeffA, out double coeffB);

    void SetCoefficients(byte canal, double coeffA, double coeffB);

    Array GetCanalsValues();

    string[] GetCanalsNames();

    bool IsCoeffConst(byte id);
}
