namespace Telbetor.Devices.ElvaLix.Containers;

/// <summary>
/// Members after the first are numbered implicitly by position, so inserting one shifts every later
/// code.
/// </summary>
public enum IdVarEnum
{
    ID_VAR_FLOAT = 0,
    ID_VAR_INT16,
    ID_VAR_UINT16,
    ID_VAR_INT8,
    ID_VAR_UINT8,
    ID_VAR_ERROR,
    ID_VAR_UINT32,
    ID_VAR_EVENT,
    ID_VAR_MEASURE,
    ID_VAR_IN32,
    ID_VAR_TEXT,
    ID_VAR_WARNING,

    // Names the product families use for the types above.
    Float = ID_VAR_FLOAT,
    UInt16 = ID_VAR_UINT16,
    Byte = ID_VAR_UINT8
}
