namespace Telbetor.Devices.Products.Major.MPI.MPI536;

/// <summary>
/// System identifiers of the products of this folder.
/// </summary>
public enum ProductsMajor
{
    MPI536S = 72
}
