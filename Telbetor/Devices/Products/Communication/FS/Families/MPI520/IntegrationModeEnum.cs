/*
 * Integration modes taken by IMeasures.MeasureIntegrator: CALK is 0 and CALK_100MS is 1.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum IntegrationModeEnum
{
    CALK = 0,
    CALK_100MS = 1
}
