/*
 * Each set value is followed by its measured counterpart in the next slot. Every value is the slot
 * index times four, running from 16 up to 60.
 */
namespace Telbetor.Devices.Products.Major.EVSE.EVSE01.UK.Enums;
public enum CoefficientsNamesEnum
{
    REF_R1 = 4 * 4,
    MEASED_REF_R1 = 5 * 4,
    REF_R2 = 6 * 4,
    MEASED_REF_R2 = 7 * 4,
    LOOP_ISET_VAL1 = 8 * 4,
    MEASED_LOOP_ISET_VAL1 = 9 * 4,
    LOOP_ISET_VAL2 = 10 * 4,
    MEASED_LOOP_ISET_VAL2 = 11 * 4,
    LOOP_ISET_VAL3 = 12 * 4,
    MEASED_LOOP_ISET_VAL3 = 13 * 4,
    FREQ_SET_VAL = 14 * 4,
    MEASED_FREQ = 15 * 4
};
