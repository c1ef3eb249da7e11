/*
 * Reports whether Path.GetFullPath accepts a path, turning any exception it throws into false.
 */
namespace Telbetor.Security;

public static class ValidateFilePath
{
    public static bool ValidatePath(string filePath)
    {
        try
        {
            Path.GetFullPath(filePath);  
        }
        catch
        {
            return false;
        }

        return true;
    }
}
