/*
 * Maps a tag byte read as a char: '0' is Release, 'B' is Bootloader, '1' to '9' give Beta plus
 * that digit, and any other value is Undefined.
 */
namespace Telbetor.Devices.Products;

public static class SoftwareTagVersionHelper
{
    #region Methods

    public static string SoftwareTagVersion(byte tagVersion)
    {
        return (char)tagVersion switch
        {
            '0' => "Release",
            'B' => "Bootloader",
            <= '9' and > '0' => $@"Beta {(char)tagVersion}",
            _ => "Undefined"
        };
    }

    #endregion
}
