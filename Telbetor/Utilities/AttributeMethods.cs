using System.ComponentModel;

namespace Telbetor.Utilities;

/// <summary>
///     Class containing methods to process attributes of the objects.
/// </summary>
public static class AttributeMethods
{
    /// <summary>
    ///     Get for specified class and method the description with usage of the <see cref="DescriptionAttribute" /> attribute.
    /// </summary>
    /// <param name="classType">Type of the class.</param>
    /// <param name="methodName">Method name which has set the <see cref="DescriptionAttribute" /> attribute.</param>
    /// <returns>Description text.</returns>
    /// <exception cref="System.IndexOutOfRangeException">No attribute for specified class and method.</exception>
    public static string GetDescriptionAttribute(System.Type classType, string methodName)
    {
        // An unknown methodName gives a null method and throws NullReferenceException. Overloaded
        // names throw AmbiguousMatchException.
        var attributes =
            (DescriptionAttribute[])classType.GetMethod(methodName)
                .GetCustomAttributes(typeof(DescriptionAttribute), true);
        // An empty attribute array throws IndexOutOfRangeException at [0] rather than returning "
        // ". A null description gives " ".
        return attributes?[0]?.Description ?? " ";
    }
}
