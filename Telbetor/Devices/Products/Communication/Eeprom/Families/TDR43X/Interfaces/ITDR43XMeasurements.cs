/*
 * Control of a TDR43X measurement board: setters for phase, offset, averaging, start and stop, DC
 * offset, pulse width, impedance, divider, suppression, preamp, band, pulse amplitude, master and
 * sync, plus MakeMeasure, MakeGo returning rows as object arrays, a speed test and a conversion
 * from nanoseconds to distance.
 */
using System.Collections.Generic;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.Interfaces;

public interface ITDR43XMeasurements
{
    void SetNewPhase(ushort value);
    void SetNewOffset(ushort value);
    void SetNewAvg(byte value);

    void MakeMeasure();
    void SetStart(uint value);
    void SetStop(uint value);
    List<object[]> MakeGo(uint dataLenghtToRead);
    void SpeedTest();

    void NewDcOffset(ushort value);
    void NewPulseWidth(ushort value);
    void NewImpedance(byte value);

    void SetDivider(byte mode);
    void SetSuppression(byte level);
    void SetPreamp(byte level);
    void SetBand(byte band);
    void SetPulseAmp(float voltage);
    void SetMaster(byte isMaster);
    void SetSync(byte isReady);
    
    double CalculateDistanceFromNs(double timeNanoseconds, double vopValuePercentage);
}
