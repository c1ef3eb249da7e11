/*
 * FAIL and PASS take the low values 0 and 1, while each TEST_ code owns a single bit from 0x10 to
 * 0x80.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.Mpi.MPI506.Enums;

public enum SelfTestFlagResult : byte
{
    FAIL = 0x00,
    PASS = 0x01,
    TEST_NO_ERR = 0x10,
    TEST_RELAYS_TESTER_ERR = 0x20,
    TEST_MEASURE_TESTER_ERR = 0x40,
    TEST_INCORRECT_TESTER_ERR = 0x80
}
