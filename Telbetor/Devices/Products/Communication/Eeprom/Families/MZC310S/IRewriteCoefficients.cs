namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MZC310S;

/// <summary>
/// One call, with no arguments and no result, that rewrites the coefficients.
/// </summary>
public interface IRewriteCoefficients
{
  void RewriteCoefficients();
}
