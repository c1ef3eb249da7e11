namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Containers
{
    /// <summary>
    /// Базовый класс для флага
    /// </summary>
    /// <remarks>
    /// Т.к. флаги - числа, то к ним не применяется <see langword="abstract"/>
    /// За счет неявного приведения флаги, реализующие интерфейс (например, <see cref="AdapterStatusFlags"/>), будут по прежнему поддерживать сложение/вычитание....
    /// ... но не вычитание в случае отсутствия явного приведения типов из <see cref="ulong"/>
    /// </remarks>
    public interface IFlag
    {
        /// <summary>
        /// Value is a ulong. Mask gives the bits that belong to this flag within a wider value.
        /// </summary>
        ulong Value { get; }

        string Name { get; }

        string FullName { get; }

        ulong Mask { get; }
    }
}
