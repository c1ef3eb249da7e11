/*
 * Stores a pair of doubles, A and B, for each byte id and lists the ids and their names. It also
 * sends and reads raw EEPROM content as byte lists.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.CrossDevice.Interfaces;

public interface ICoefficients
{
    void SetCoefficients(byte id, double coeffA, double coeffB);

    void GetCoefficients(byte id, out double coeffA, out double coeffB);

    int[] GetAllIdValues();

    string[] GetAllIdNames();

    void EepromSend(List<byte> eepromContent);

    List<byte> EepromRead();
}
