namespace Telbetor.ClassFile.Base.Util
{
    /// <summary>
    /// Marks an enum whose values switch properties on and off; nothing reads it at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class EnablerPropValueAttribute : Attribute
    {
    }
}
