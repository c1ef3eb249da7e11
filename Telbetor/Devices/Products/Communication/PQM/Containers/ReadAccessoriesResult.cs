namespace Telbetor.Devices.Products.Communication.PQM.Containers;

/// <summary>
/// Wraps the accessories read from the device; the value is set only through the constructor.
/// </summary>
public class ReadAccessoriesResult
{
    /// <summary>
    /// Gets the accessories.
    /// </summary>
    /// <value>The accessories.</value>
    public Accessories Accessories { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReadAccessoriesResult"/> class.
    /// </summary>
    /// <param name="accessories">The accessories.</param>
    public ReadAccessoriesResult(Accessories accessories)
    {
        this.Accessories = accessories;
    }
}
