using Telbetor.Devices.Products.Communication.PQM.Enums;

namespace Telbetor.Devices.Products.Communication.Eeprom.Families.ERP1
{
    /// <summary>
    /// Selects the clamps input channel: clamps type, multiplicity and the two multipliers, each
    /// sent as one byte of the channel frame.
    /// </summary>
    public interface ISetClampsChannel
    {
        void SetClampsChannel(ClampsTypeEnum clampsType, MultiplicityEnum multiplicity, byte multiplier1, byte multiplier2);
    }

    /// <summary>
    /// Multiplicity of the clamps channel, sent to the device as its numeric value.
    /// </summary>
    public enum MultiplicityEnum : byte
    {
    }
}
