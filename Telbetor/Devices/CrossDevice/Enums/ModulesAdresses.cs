/*
 * Each of the 21 names has an explicit value from 0 to 20, with no gaps or repeats. A new module
 * would take 21 unless existing numbers are reassigned.
 */
namespace Telbetor.Devices.CrossDevice.Enums;

public enum ModulesAdresses
{
    Stas1Cross = 0,
    Stas1DecadeHv = 1,
    Stas1DecadeLv = 2,
    Stas1Generator = 3,
    Stas1Multimeter = 4,
    Azp3DecadeHv = 5,
    Azp3DecadeLoop = 6,
    Azp10 = 7,
    Azp11MB = 8,
    Azp11UI = 9,
    Azp3CrossTop = 10,
    Azp3Cross = 11,
    Ego16 = 12,
    Log3fAds131 = 13,
    Log3fAtm90 = 14,
    TesterPx = 15,
    Y092 = 16,
    Stas1StabilityDetector = 17,
    MicRsX = 18,
    Azp4SoilElectrode = 19,
    Azp4DecadeLv = 20
}
