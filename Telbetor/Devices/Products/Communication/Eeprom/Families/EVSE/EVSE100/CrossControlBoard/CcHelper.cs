/*
 * Turns one cross control board status reading, plus the pre-measurement held in a separate status
 * object, into four LED bit masks: socket out, mains, socket in and fuse fault. Each mask is sent
 * to the board as an event only when it differs from the value last sent. The raw CC flags word is
 * split into per-group bytes by masking with enum values and shifting. The socket mode then
 * decides three things: whether the out mask comes from those flags, from pre-measured voltages
 * with hysteresis, or is forced off; whether the in mask is used; and how supply status adjusts
 * it. The last sent masks live in static fields across calls, so SetLeds is stateful, and
 * ClearSocketLedFlags resets that memory for every caller at once.
 */
using System;
using System.Linq;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100;
using Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard.Enums.LedEnums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers.PreMeasures;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;
using Telbetor.Devices.Products.Major.EVSE.EVSE100.CrossControlBoard;
using Telbetor.Devices.ElvaLix.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.EVSE.EVSE100.CrossControlBoard
{
    /// <summary>
    /// Static helper; every board passed to SetLeds shares the same remembered LED state.
    /// </summary>
    public static class CcHelper
    {
        // Defines flags for each socket 
        static byte _prevSocketOutLedFlags;
        /// <summary>
        /// Last mains mask sent; compared with the new mask so the mains event goes out only on
        /// change, and reset to 0 by ClearSocketLedFlags.
        /// </summary>
        static byte _prevSocketMainsLedFlags;
        /// <summary>
        /// Last socket in mask sent, after fuse faulted positions were cleared from it.
        /// </summary>
        static byte _prevSocketInLedFlags;
        /// <summary>
        /// Last fuse fault mask sent; SetLeds zeroes it whenever it sends the mains event, so a
        /// fault that is still present is sent again right after.
        /// </summary>
        static byte _prevFuseFaultLedFlags;

        /// <summary>
        /// Bit positions of each LED group inside the 32-bit CC flags word; mains and in flags are
        /// shifted right by these so their lowest flag lands at bit 0 of the byte, e.g. a flag at 1
        /// &lt;&lt; 10 becomes 0x01 in the in mask.
        /// </summary>
        const int _outOffset = 0;
        const int _mainsOffset = 5;
        const int _inOffset = 10;

        /// <summary>
        /// Hysteresis band for IsVoltagePresent after truncation to int: 55 and above counts as
        /// present, 45 and below as absent, and 46 to 54 keep the previous state so a reading near
        /// 50 does not toggle an LED.
        /// </summary>
        const int _thresholdVoltageHi = 55;
        const int _thresholdVoltageLo = 45;

        /// <summary>
        /// Computes and sends the four LED masks for one status update. ccStatus supplies the raw
        /// flags, supply status and socket mode; mbStatus supplies the pre-measurement used for out
        /// LEDs in charger modes. A socket mode not handled below throws NotImplementedException
        /// before any event is sent.
        /// </summary>
        public static void SetLeds(EVSE100CrossControlBoard cc, MeasurementsContainer ccStatus, Status mbStatus)
        {
            // ========================================================
            // main content from labview: "GENERAL/LEDS EVSE.vi  | 4090"
            // ========================================================

            byte ledOut = 0;
            // Each mask starts at 0 because the Check helpers only OR bits in and never clear the
            // target first.
            byte ledMains = 0;
            byte ledFuseFault = 0;
            byte ledIn = 0;


            // Parse CC-100 status 
            uint ccLedsFlags = (uint)ccStatus.ContainerResults[IdValueEnum.ResultsLegacy];
            // Truncated to a byte and read as a SupplyStatus in the mode cases below.
            byte ccSupplyStatus = (byte)ccStatus.ContainerResults[IdValueEnum.Voltage];
            // Enum.Parse accepts the stored value's name or its numeric text; a number not defined
            // in SocketOptions parses without error and then reaches the default case.
            SocketOptions socketMode = (SocketOptions)Enum.Parse(typeof(SocketOptions), ccStatus.ContainerResults[IdValueEnum.Socket].ToString()); // Handle socket mode & pre measurements status

            // Out and mains masks come from the CC flags first; charger modes may later replace
            // the out mask entirely.
            CheckSocketOutCcFlags(ccLedsFlags, ref ledOut);
            CheckSocketMainsCcFlags(ccLedsFlags, ref ledMains);
            // Must run after the mains mask is built, since it compares those expected voltages
            // with the in flags; ccLedsFlags is passed by ref but not changed.
            bool fuseFaultPresentss = CheckFuseFault(ref ccLedsFlags, ledMains, ref ledFuseFault);

            // The mode decides the source of the out and in masks; socket in LEDs stay 0 unless a
            // case below fills them.
            switch (socketMode)
            {
                case SocketOptions.SOCKET_DISCONNECT_MODULE_WITH_SUPPLY:
                    {
                        CheckSocketInCcFlags(ccLedsFlags, ref ledIn);
                        // Supply status overrides: an inverted L/N supply clears bit 0x08 and
                        // forces 0x01 on, while no supply or waiting for supply turns all in LEDs
                        // off.
                        switch ((SupplyStatus)ccSupplyStatus)
                        {
                            case SupplyStatus.SUPPLY_STATUS_SUPPLY_ON_LN_INV: // SUPPLY_STATUS_SUPPLY_ON_LN_INV no LN Err
                                ledIn &= 0xF7; ledIn |= 0x1;
                                break;

                            case SupplyStatus.SUPPLY_STATUS_NONE:
                            case SupplyStatus.SUPPLY_STATUS_WAIT_FOR_SUPPLY: // Wrong value (in LabView NONE w/o CP/PP but approprite instead of this)
                                ledIn = 0;
                                break;
                            default:
                                break;
                        }
                        break;
                    }
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_L1:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_L2:    // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_L3:    // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_N:     // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_PE:    // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCONT_CP:    // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RCONT_PEPP:     // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_NPE:       // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L1L2:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L1L3:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L1N:       // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L1PE:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L2L3:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L2N:       // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L2PE:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L3N:       // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_L3PE:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RISO_CONTROL:   // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_RCONT_PEPP:      // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_IN_RISO_CONTROL:    // DEPRECATED
                case SocketOptions.SOCKET_CHARGER_OUT_RCONT_L1N:      // DEPRECATED
                    {
                        // These modes switch the out LEDs off even if the CC flags had set them.
                        ledOut = 0;
                        break;
                    }
                case SocketOptions.SOCKET_CHARGER_OUT:
                case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_DIODE:
                case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_SHORT_TO_PE:
                case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_PP_SHORT_TO_PE:
                case SocketOptions.SOCKET_CHARGER_OUT_ERRORS_CP_OPEN_PE:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_A:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_B:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_C:
                case SocketOptions.SOCKET_CHARGER_OUT_CP_TIME_D:
                    {                        
                        // Replaces the CC-derived out mask with one built from the pre-measured
                        // voltages.
                        PreMeasureEvseLedCheck(mbStatus, ref ledOut);
                        break;
                    }

                case SocketOptions.SOCKET_CHARGER_IN_OUT_MAINS:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_RCD:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L1PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L2PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L3PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_PHASE_ON_PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_N:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L1:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L2:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L3:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_DIODE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_SHORT_TO_PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_PP_SHORT_TO_PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_CP_OPEN_PE:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_A:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_B:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_C:
                case SocketOptions.SOCKET_CHARGER_IN_OUT_CP_TIME_D:
                    {
                        PreMeasureEvseLedCheck(mbStatus, ref ledOut);
                        // Same in handling as the disconnect module mode, with out LEDs also taken
                        // from the pre-measurement.
                        CheckSocketInCcFlags(ccLedsFlags, ref ledIn);
                        switch ((SupplyStatus)ccSupplyStatus)
                        {
                            case SupplyStatus.SUPPLY_STATUS_SUPPLY_ON_LN_INV:   // SUPPLY_STATUS_SUPPLY_ON_LN_INV no LN Err - from labview
                                // Same as the 0xF7 mask in the first case: clears bit 0x08, then
                                // sets 0x01.
                                ledIn = (byte)(ledIn & ~0x8);
                                ledIn |=  0x1;                                  
                                break;
                            
                            case SupplyStatus.SUPPLY_STATUS_NONE:
                            case SupplyStatus.SUPPLY_STATUS_WAIT_FOR_SUPPLY:    // Wrong value
                                ledIn = 0;
                                break;
                            
                            default:
                                break;
                        }
                        break;
                    }
                // Here ledIn stays 0 and ledOut keeps the value from the CC flags, and both are
                // still compared with the last sent values below.
                case SocketOptions.SOCKET_NONE: 
                    {
                        // Waiting for the socket type, Led don't change
                        break;
                    }
                default:
                    throw new NotImplementedException();
            }

            // Runs for every mode, though only the six inverted or open phase error modes change
            // anything.
            ledIn = InSupplyErrorLedChange(socketMode, ledIn);

            // clear only faulted fuse led
            ledIn = (byte)(ledIn & ~ledFuseFault);

            // Set if new value
            if (_prevSocketMainsLedFlags != ledMains || _prevFuseFaultLedFlags != ledFuseFault)
            {
                // Send led With verification: clear of faulted Fuse led is done by device
                cc.SetEvent(new PredefinedEventContainer.SetLedUPresenceMainsContainer(ledMains));
                _prevSocketMainsLedFlags = ledMains;
                // Zeroing the remembered fault forces the next block to resend a present fault
                // after each mains event. Example: fault stays 0x02 but mains changes, so mains is
                // sent, the remembered fault becomes 0, and 0x02 is sent again. When a fault
                // clears, the nonzero remembered value triggers a mains resend and is reset to 0,
                // but no fault event follows.
                _prevFuseFaultLedFlags = 0;
            }

            // need only set
            if (_prevFuseFaultLedFlags != ledFuseFault && fuseFaultPresentss)
            {
                // Sent only while a fault is present, so a cleared fault never produces a fault
                // event carrying 0.
                cc.SetEvent(new PredefinedEventContainer.SetLedFuseFaultContainer(ledFuseFault));
                _prevFuseFaultLedFlags = ledFuseFault;
            }

            // Change-only send; a 0 mask goes out only when the previous mask was nonzero.
            if (_prevSocketOutLedFlags != ledOut)
            {
                cc.SetEvent(new PredefinedEventContainer.SetLedUPresenceEvseOutContainer(ledOut));
                _prevSocketOutLedFlags = ledOut;
            }

            // ledIn already has fuse faulted positions cleared, so a faulted position's in LED is
            // sent as off.
            if (_prevSocketInLedFlags != ledIn)
            {
                cc.SetEvent(new PredefinedEventContainer.SetLedUPresenceEvseInContainer(ledIn));
                _prevSocketInLedFlags = ledIn;
            }
        }

        /// <summary>
        /// Resets all remembered masks to 0 so the next SetLeds sends every nonzero mask; a mask of
        /// 0 is still not sent because it equals the reset value.
        /// </summary>
        public static void ClearSocketLedFlags()
        {
            _prevSocketInLedFlags = 0;
            _prevSocketMainsLedFlags = 0;
            _prevSocketOutLedFlags = 0;
            _prevFuseFaultLedFlags = 0;
        }

        /// <summary>
        /// Hysteresis test that returns the previous state when the truncated value lies strictly
        /// between the thresholds. Example: 54.9 truncates to 54, so an LED that was off stays off
        /// and one that was on stays on; 55.0 turns it on; 45.9 truncates to 45 and turns it off.
        /// </summary>
        private static bool IsVoltagePresent(double voltage, bool wasVoltagePresent)
        {
            // The cast truncates toward zero, so a negative reading such as -60 falls below the
            // low threshold and counts as absent.
            int voltageValue = (int)voltage;
            if (voltageValue >= _thresholdVoltageHi)
            {
                return true;
            }
            else if (voltageValue <= _thresholdVoltageLo)
            {
                return false;
            }

            return wasVoltagePresent;
        }

        /// <summary>
        /// Flags a fuse fault for each socket in LED position whose expected state (mains mask)
        /// differs from the measured one (in flags), in effect an XOR of the two masks limited to
        /// SetLedSocketInEventEnum values. Example: mains 0b011 and measured 0b001 give a fault at
        /// 0b010, if that value is in the enum. Returns whether any fault was found; bits are ORed
        /// into ledFuseFault, so the caller passes 0.
        /// </summary>
        private static bool CheckFuseFault(ref uint ccLedsFlags, byte ledMains, ref byte ledFuseFault)
        {
            var fuseFaultPresence = false;

            // Check if flaged (CC has greater resolution)
            byte ledInVal = 0;
            // Decodes the in flags itself, so the comparison does not depend on the socket mode
            // filling ledIn later.
            CheckSocketInCcFlags(ccLedsFlags, ref ledInVal);
            // The (byte) unboxing casts below succeed only if the enum's underlying type is byte.
            var ledInList = Enum.GetValues(typeof(SetLedSocketInEventEnum));
            foreach (var ledIn in ledInList)
            {
                // if sockeet voltage expected and not present -> fault
                if ((ledMains & (byte)ledIn) != 0 && (ledInVal & (byte)ledIn) == 0)
                {
                    // Both mismatch directions set the same bit, so the mask does not tell missing
                    // voltage from unexpected voltage.
                    ledFuseFault |= (byte)ledIn;
                    fuseFaultPresence = true;
                }
                // if voltage present but not expected -> fault
                if ((ledMains & (byte)ledIn) == 0 && (ledInVal & (byte)ledIn) != 0)
                {
                    ledFuseFault |= (byte)ledIn;
                    fuseFaultPresence = true;
                }
            }
      
            return fuseFaultPresence;
        }


        /// <summary>
        /// ORs each LedSocketInEnum flag set in the CC word into ledIn, shifted down by _inOffset
        /// and truncated to a byte; bits already in ledIn are kept. The uint loop variable needs
        /// the enum's underlying type to be uint.
        /// </summary>
        private static void CheckSocketInCcFlags(uint ccLedsFlags, ref byte ledIn)
        {
            var ledInList = Enum.GetValues(typeof(LedSocketInEnum));

            foreach (uint ledIndex in ledInList)
            {
                if ((ccLedsFlags & ledIndex) > 0)
                {
                    ledIn |= (byte)(ledIndex >> _inOffset);
                }
            }
        }

        /// <summary>
        /// Same as CheckSocketInCcFlags for the mains group, shifted by _mainsOffset, e.g. a flag
        /// at 1 &lt;&lt; 5 becomes 0x01.
        /// </summary>
        private static void CheckSocketMainsCcFlags(uint ccLedsFlags, ref byte ledMains)
        {
            var ledMainsList = Enum.GetValues(typeof(LedSocketMainsEnum));

            foreach (uint ledIndex in ledMainsList)
            {
                if ((ccLedsFlags & ledIndex) > 0)
                {
                    ledMains |= (byte)(ledIndex >> _mainsOffset);
                }
            }
        }

        /// <summary>
        /// Out flags are taken without shifting, so only those in the low byte of the CC word
        /// survive the byte cast.
        /// </summary>
        private static void CheckSocketOutCcFlags(uint ccLedsFlags, ref byte ledOut)
        {
            var ledOutList = Enum.GetValues(typeof(LedSocketOutEnum));

            foreach (uint ledIndex in ledOutList)
            {
                if ((ccLedsFlags & ledIndex) > 0)
                {
                    ledOut |= (byte)ledIndex;
                }
            }
        }

        /// <summary>
        /// Rebuilds the out mask from the pre-measurement in mbStatus. The previously sent out mask
        /// supplies the hysteresis state for each phase and N, so this must run before SetLeds
        /// updates _prevSocketOutLedFlags. A null or unmatched pre-measurement type leaves the mask
        /// at 0.
        /// </summary>
        private static void PreMeasureEvseLedCheck(Status mbStatus, ref byte ledOut)
        {
            // Read from the last sent mask, not from ledOut, which holds CC-derived bits here and
            // is cleared next.
            var wasOutUL1NVoltagePresent = (_prevSocketOutLedFlags & (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1) > 0;
            var wasOutUL2NVoltagePresent = (_prevSocketOutLedFlags & (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2) > 0;
            var wasOutUL3NVoltagePresent = (_prevSocketOutLedFlags & (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3) > 0;
            var wasOutUNPeVoltagePresent = (_prevSocketOutLedFlags & (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_N) > 0;

            // disable all socket out flags
            ledOut = 0;

            // Type pattern switch; a null PreMeasure matches no case.
            switch (mbStatus.PreMeasure)
            {
                // Each phase and N/PE voltage lights its LED independently, each with its own
                // hysteresis state.
                case PreEvseU1U2U3FreqMeasure preMeasure:
                {
                    if (IsVoltagePresent(preMeasure.UL1N.Value, wasOutUL1NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1;
                    }
                    if (IsVoltagePresent(preMeasure.UL2N.Value, wasOutUL2NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2;
                    }
                    if (IsVoltagePresent(preMeasure.UL3N.Value, wasOutUL3NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3;
                    }
                    if (IsVoltagePresent(preMeasure.NPe.Value, wasOutUNPeVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_N;
                    }
                    break;
                }
                // Same mapping as the previous case for diagnostic pre-measurements.
                case PreEvseDiagnosticMeasure preMeasure:
                {
                    if (IsVoltagePresent(preMeasure.UL1N.Value, wasOutUL1NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1;
                    }
                    if (IsVoltagePresent(preMeasure.UL2N.Value, wasOutUL2NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2;
                    }
                    if (IsVoltagePresent(preMeasure.UL3N.Value, wasOutUL3NVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3;
                    }
                    if (IsVoltagePresent(preMeasure.NPe.Value, wasOutUNPeVoltagePresent))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_N;
                    }
                    break;
                }
                // Only one branch fires, chosen by the first matching flag in the order L1, L2,
                // L3, L1L2, L1L3, L2L3; LoopVolatgesCheck maps the voltages onto the LEDs involved
                // plus N.
                case PreEvseRcdLoopMeasure preMeasure:
                {
                    // there may be problems with measureMode value that are equal in MeasureTypeEnum and EVSEmodeEnum; for now they are equal; we need to be able to differentiate
                    // evse rcd V3 is TN-C
                    if (preMeasure.MeasureType == MeasureType.ZLoopEvse)
                    {
                        // TN-C
                        if ((preMeasure.FlagsType & (ulong)(MeasureFlagsType.ZloopL1N |
                                                            MeasureFlagsType.ZloopL1Pe |
                                                            MeasureFlagsType.ZloopL1PeRcd)) > 0)
                        {
                            // Single-phase loop: ledY is 0, so only ledX and N can be set, and the
                            // N/PE previous state stands in for the Y state.
                            ledOut |= LoopVolatgesCheck(wasOutUL1NVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1,
                                                            0,
                                                            preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)(MeasureFlagsType.ZloopL2N |
                                                                 MeasureFlagsType.ZloopL2Pe |
                                                                 MeasureFlagsType.ZloopL2PeRcd)) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL2NVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2,
                                                            0,
                                                            preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)(MeasureFlagsType.ZloopL3N |
                                                                 MeasureFlagsType.ZloopL3Pe |
                                                                 MeasureFlagsType.ZloopL3PeRcd)) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL3NVoltagePresent,
                                                                 wasOutUNPeVoltagePresent,
                                                                 wasOutUNPeVoltagePresent,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3,
                                                                 0,
                                                                 preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.ZloopL1L2) > 0)
                        {
                            // Phase-to-phase loop: L1 follows ULxPe and L2 follows |U - ULxPe|,
                            // with U itself also required to be present.
                            ledOut |= LoopVolatgesCheck(wasOutUL1NVoltagePresent,
                                                                 wasOutUL2NVoltagePresent,
                                                                 wasOutUNPeVoltagePresent,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2,
                                                                 preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.ZloopL1L3) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL1NVoltagePresent,
                                                                 wasOutUL3NVoltagePresent,
                                                                 wasOutUNPeVoltagePresent,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3,
                                                                 preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.ZloopL2L3) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL2NVoltagePresent,
                                                                 wasOutUL3NVoltagePresent,
                                                                 wasOutUNPeVoltagePresent,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2,
                                                                 SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3,
                                                                 preMeasure);
                        }
                    }
                    // evse rcd V2 depicted sa TN-S
                    else
                    {
                        // Any other measure type is read with the V2 RCD flags, which only cover
                        // single phases; with no flag matched the mask stays 0.
                        if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.RcdL1_V2) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL1NVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1,
                                                            0,
                                                            preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.RcdL2_V2) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL2NVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2,
                                                            0,
                                                            preMeasure);
                        }
                        else if ((preMeasure.FlagsType & (ulong)MeasureFlagsType.RcdL3_V2) > 0)
                        {
                            ledOut |= LoopVolatgesCheck(wasOutUL3NVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            wasOutUNPeVoltagePresent,
                                                            SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3,
                                                            0,
                                                            preMeasure);
                        }
                    }
                    break;
                }
                // Phase direction results set L1 to L3 directly, with no hysteresis, and never
                // light N.
                case PrePhaseDirectionMeasure preMeasure:
                {
                    if (preMeasure.Is(ResultsFlags.PhaseL1))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L1;
                    }
                    if (preMeasure.Is(ResultsFlags.PhaseL2))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L2;
                    }
                    if (preMeasure.Is(ResultsFlags.PhaseL3))
                    {
                        ledOut |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_L3;
                    }
                    break;
                }
            }
        }


        /// <summary>
        /// Returns LED bits for a loop measurement: ledX from ULxPe, N from UNPe, and ledY only
        /// when U and |U - ULxPe| are both present. Example with all LEDs previously off: U 400 and
        /// ULxPe 230 give a difference of 170, so X and Y light; U 230 and ULxPe 230 give 0, so
        /// only X lights. With ledY 0 the first test adds nothing.
        /// </summary>
        private static byte LoopVolatgesCheck(bool wasOutXVoltagePresent, bool wasOutYVoltagePresent, bool wasOutNpeVoltagePresent, SetLedSocketOutEventEnum ledX, SetLedSocketOutEventEnum ledY, PreEvseRcdLoopMeasure preMeasure)
        {
            var result = (byte)0;

            // if PE/U = 0 
            // muszą byc spełnione oba warunki aby włączyć Led
            // wasVoltagePresent np napięcie dla P1 Pe było podane aby włączyć Led L2 i UL2n było ok 
            if (IsVoltagePresent(preMeasure.U.Value, wasOutYVoltagePresent && wasOutXVoltagePresent)
                && IsVoltagePresent((Math.Abs(preMeasure.U.Value - preMeasure.ULxPe.Value)), wasOutYVoltagePresent))
            {
                result |= (byte)ledY;
            }

            // Hysteresis for X uses only X's previous state, while the Y test above needs both X
            // and Y previously on to hold in the band.
            if (IsVoltagePresent(preMeasure.ULxPe.Value, wasOutXVoltagePresent))
            {
                result |= (byte)ledX;
            }

            if (IsVoltagePresent(preMeasure.UNPe.Value, wasOutNpeVoltagePresent))
            {
                result |= (byte)SetLedSocketOutEventEnum.LED_SOCKET_OUT_N;
            }

            return result;
        }

        /// <summary>
        /// Switches off the socket in LED of the phase named by an inverted or open phase error
        /// mode: L1 clears 0x1, L2 0x2, L3 0x4; every other mode returns ledIn unchanged.
        /// </summary>
        private static byte InSupplyErrorLedChange(SocketOptions ccCrossStatus, byte ledIn)
        {
            switch (ccCrossStatus)
            {
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L1PE: ledIn = (byte)(ledIn & ~0x1); break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L2PE: ledIn = (byte)(ledIn & ~0x2); break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_INVERTED_L3PE: ledIn = (byte)(ledIn & ~0x4); break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L1: ledIn = (byte)(ledIn & ~0x1); break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L2: ledIn = (byte)(ledIn & ~0x2); break;
                case SocketOptions.SOCKET_CHARGER_IN_OUT_ERRORS_OPEN_L3: ledIn = (byte)(ledIn & ~0x4); break;
            }
            return ledIn;
        }
    }
}
