using System.Linq;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511ChargerUsbBoard.Enums;
using Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MIC2511.ChargerUsbBoard;

/// <summary>
/// ChargerUsbBoard meter error container.
/// </summary>
public class MIC2511ChargerUsbBoardErrors : Status
{
    /// <summary>
    /// Capacity of the software errors queue.
    /// </summary>
    public const ushort SwErrorsQueueCapacity = 10;

    /// <summary>
    /// Gets the error flags value.
    /// </summary>
    public uint ErrorFlags { get; protected set; }

    /// <summary>
    /// Gets the extended error flags value.
    /// </summary>
    public uint ExtendedErrorFlags { get; protected set; }

    /// <summary>
    /// ChargerUsbBoard meter input flags with error code container constructor. It splits the error code into
    /// regular error code and extended error code.
    /// </summary>
    /// <param name="errorFlags"> Value in which the lower 16 bits are regular error codes and the higher 16 bits are extended error code. </param>
    public MIC2511ChargerUsbBoardErrors(uint errorFlags) : base(null, null)
    {
        // The low 16 bits become ErrorFlags. The high 16 bits stay in place in ExtendedErrorFlags
        // and are not shifted down.
        ErrorFlags = errorFlags & 0xFFFF;
        ExtendedErrorFlags = errorFlags & 0xFFFF0000;

        setMainError((ushort)errorFlags);
    }

    /// <summary>
    /// Gets a new text of formatted errors (only extended note).
    /// </summary>
    public string ExtendedErrorText
    {
        get
        {
            string result;
            // Casting to int[] requires ExtendedErrorCodes to have int as its underlying type.
            // Summing gives the full flag mask only if every member is a distinct single bit.
            var sum = ((int[])System.Enum.GetValues(typeof(ExtendedErrorCodes))).Sum();
            if ((ExtendedErrorFlags & sum) > 0)
            {
                // Bits outside the defined codes are masked off, so a flags enum prints the names
                // of the set codes.
                result = ((ExtendedErrorCodes)(ExtendedErrorFlags & sum)).ToString();
            }
            else
            {
                result = "no flags";
            }

            return result;
        }
    }
}
