namespace Telbetor.Devices.Specialized.VoltageTester;

/// <summary>
/// Class contained result of reading register.
/// </summary>
public class RegisterResult
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RegisterResult"/> class.
    /// </summary>
    public RegisterResult()
    {
        // Both registers start as NotDefined, so a register that was never read, or had none of
        // the decoded bits set, can be told apart from a real value.
        StatusByteRegisterValue = StatusByteRegister.NotDefined;
        StandardEventRegisterValue = StandardEventRegister.NotDefined;
    }

    /// <summary>
    /// Get or set value from Status Byte Register.
    /// </summary>
    public StatusByteRegister StatusByteRegisterValue { get; set; }

    /// <summary>
    /// Get or set value from Standard Event Register.
    /// </summary>
    public StandardEventRegister StandardEventRegisterValue { get; set; }
}
