/*
 * Transmit power for P2P mode in whole dBm, from 5 to 22. Each member's numeric value equals its
 * dBm figure, so a cast to int gives the power directly.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.LoRa.Enums;

/// <summary>
/// Выходная мощность передачи в P2P-режиме
/// </summary>
public enum P2PModeTXPower
{
    Power_5_dBm  = 5,
    Power_6_dBm  = 6,
    Power_7_dBm  = 7,
    Power_8_dBm  = 8,
    Power_9_dBm  = 9,
    Power_10_dBm = 10,
    Power_11_dBm = 11,
    Power_12_dBm = 12,
    Power_13_dBm = 13,
    Power_14_dBm = 14,
    Power_15_dBm = 15,
    Power_16_dBm = 16,
    Power_17_dBm = 17,
    Power_18_dBm = 18,
    Power_19_dBm = 19,
    Power_20_dBm = 20,
    Power_21_dBm = 21,
    Power_22_dBm = 22
}
