using System;
using System.Collections.Generic;
using System.Linq;
using Telbetor.ComponentModel;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01;
using Telbetor.Devices.Products.Communication.Eeprom.Families.FT.FT01.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X;
using Telbetor.Devices.Products.Communication.Eeprom.Families.TDR43X.MeasBoard;
using Telbetor.SF;

namespace Telbetor.Devices.Products.Major.TDR.TDR43X.MeasBoard;

/// <summary>
/// Serial controller for the board. Its visible settings are not defined, and its coefficient
/// addresses are built from the Coefficients enum.
/// </summary>
[ComponentDataStoragePlace("TDR43XMeasBoardSerialController")]
[ComponentDescription("CID_TDR43XMeasBoardSerialController")]
[DeviceControllerOpenAccessTime(DeviceControllerOpenAccessTime.VeryLow)]
public class TDR43XMeasBoardSerialController : TDR43XMeasBoardSerialController<TDR43XMeasBoardSerialPortCommunication<TDR43XMeasBoardFrameBuilder>, TDR43XMeasBoardFrameBuilder>
{
    public TDR43XMeasBoardSerialController()
    {
        ControllerVisibleSettingsType = ControllerVisibleSettingsTypes.NotDefined;
        // Each Coefficients member's name maps to its numeric value, which is used as the memory
        // address. Duplicate names or values would make Add throw.
        foreach (Coefficients item in Enum.GetValues(typeof(Coefficients)))
        {
            DeviceParameterMemoryLocation.Add(Enum.GetName(typeof(Coefficients), item), (ushort)item);
        }
    }

    public override List<string> MeterDeviceNames => TDR43XConsts.TDR43XMeterDeviceNames.ToList();

    /// <summary>
    /// Distance = vop × c × t / 2, because the pulse travels out and back. For example, 1000 ns at
    /// 66% gives 0.66 × 299792458 × 1e-6 / 2 ≈ 98.93 m.
    /// </summary>
    internal double CalculateDistanceFromNs(double timeNanoseconds, double vopValuePercentage) 
    {
        // Проверяем входные данные
        if (timeNanoseconds < 0)
        {
            throw new ArgumentOutOfRangeException(nameof(timeNanoseconds), "Time cannot be negative.");
        }

        // Zero is rejected so that vop can never be zero. Values above 100% are rejected because a
        // signal can't travel faster than light.
        if (vopValuePercentage <= 0 || vopValuePercentage > 100)
        {
            throw new ArgumentOutOfRangeException(nameof(vopValuePercentage), "Vop must be between 0 and 100.");
        }

        // Коэффициент скорости распространения радиосигнала в кабеле и формулу пути
        double vop = vopValuePercentage / 100.0; // Перевод процента в дробь
        const double speedOfLight = 299792458; // Скорость света в вакууме в м/с
        double timeSeconds = timeNanoseconds * 1e-9; // Перевод времени в секунды

        // Возвращаем округленное до сотых значение расстояния
        return Math.Round(vop * speedOfLight * timeSeconds * 0.5, 2);
    }
}
