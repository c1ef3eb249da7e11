/*
 * Eight voltage ranges numbered 0 to 7, in the order of their bounds.
 */
namespace Telbetor.Devices.Specialized.Testers.TesterPx.Enums
{
	public enum GeneratorRanges
	{
		U_9V_13V	=0,	
		U_18V_26V	=1,	
		U_40V_55V	=2,	
		U_100V_130V	=3,	
		U_190V_240V	=4,	
		U_330V_420V	=5,	
		U_500V_580V	=6,	
		U_600V_750V	=7
    }
}
