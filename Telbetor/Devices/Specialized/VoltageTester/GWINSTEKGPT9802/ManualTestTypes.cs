/*
 * Manual test kinds, implicitly numbered 0 to 3 in declaration order.
 */
namespace Telbetor.Devices.Specialized.VoltageTester.GWINSTEKGPT9802;



public enum ManualTestTypes

{

    ACW,

    DCW,

    IR,

    GB

}
