/*
 * Lists eight MPI520 loop route settings, numbered implicitly from 0 in declaration order.
 */
namespace Telbetor.Devices.Products.Communication.FS.Families.MPI520;

public enum LoopRouteSetEnum
{
    ROUTESETLOOP_Z_LPE,
    ROUTESETLOOP_Z_NPE,
    ROUTESETLOOP_Z_LN,
    ROUTESETLOOP_Z_NL,
    ROUTESETLOOP_Z_LPERCD_LPE,
    ROUTESETLOOP_Z_LPERCD_NPE,
    ROUTESETLOOP_Z_RPE_NPE,
    ROUTESETLOOP_Z_RPE_LPE
}
