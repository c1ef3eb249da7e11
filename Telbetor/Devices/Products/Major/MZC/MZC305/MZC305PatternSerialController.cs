using System.ComponentModel.Design;

using Telbetor.Devices.Products.Communication.Eeprom.Families.MZC305;

namespace Telbetor.Devices.Products.Major.MZC.MZC305;

//###############################################################################################################
/// <summary>
/// Контейнер для контроллера шаблона MZC305 последовательного порта.
/// </summary>
public class MZC305PatternSerialController : MZC305SerialController<MZC305SerialPortCommunication<MZC305FrameBuilder>, MZC305FrameBuilder>
{
	/// <summary>
	/// Инициализируем экземпляр.
	/// </summary>
	public MZC305PatternSerialController()
	{
		// Each key is registered once per controller. If DeviceParameterMemoryLocation is a
		// dictionary, a repeated key throws on Add, so a subclass cannot re-register any name
		// added here.
		DeviceParameterMemoryLocation.Add("EE_TEMP_Z", 0xE0);

		// The U key slots sit 4 bytes apart (0x01f0, 0x01f4, 0x01f8), which leaves one 4-byte
		// value per range.
		DeviceParameterMemoryLocation.Add("EE_U_KEY_1", 0x01f0);                //U key at 20 meter //код
		DeviceParameterMemoryLocation.Add("EE_U_KEY_2", 0x01f4);                //U key at 200 meter //код
		DeviceParameterMemoryLocation.Add("EE_U_KEY_3", 0x01f8);                //U key at 2000 meter //код

		// The wire constants run in 4-byte steps from 0x02e0 to 0x02f4, and 0x02f8 is left
		// unassigned before EE_R_OFFS at 0x02fc.
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_WS02", 0x02e0);            //WIRE KEY Impedance WS02;
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_1_2m", 0x02e4);            //WIRE KEY Impedance (1_2)m;
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_5m", 0x02e8);              //WIRE KEY Impedance 5m;
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_10m", 0x02ec);             //WIRE KEY Impedance 10m;
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_20m", 0x02f0);             //WIRE KEY Impedance 20m;
		DeviceParameterMemoryLocation.Add("EE_R_WIRE_WS01", 0x02f4);

		DeviceParameterMemoryLocation.Add("EE_R_OFFS", 0x02fc);                 //WIRE KEY OFFSET;

		// This group at 0x0290..0x029c lies below the RPE block that starts at 0x2A0, so it must
		// not grow past 0x29c.
		DeviceParameterMemoryLocation.Add("EE_RZW_15_1", 0x0290);               //Rzw/2 15mA;//Сопротивление заземления контура при измерении на переменном токе при токе 15мА
		DeviceParameterMemoryLocation.Add("EE_RZW_15_2", 0x0294);
		DeviceParameterMemoryLocation.Add("EE_RZW_15_3", 0x0298);
		DeviceParameterMemoryLocation.Add("EE_U_KEY_15", 0x029c);               //Ключ

		// Each A/B pair is a coefficient followed 4 bytes later by its offset. For example, 0x100
		// holds A and 0x104 holds B.
		DeviceParameterMemoryLocation.Add("EE_A_U_H1_LN_EXT", 0x100);           //u_H1;//Выходное напряжение, L-N
		DeviceParameterMemoryLocation.Add("EE_B_U_H1_LN_EXT", 0x104);           //u_H0;//Смещение, L-N

		DeviceParameterMemoryLocation.Add("EE_A_U_H1_LPE_EXT", 0x130);          //u_H1;//Выходное напряжение, L-PE
		DeviceParameterMemoryLocation.Add("EE_B_U_H1_LPE_EXT", 0x134);          //u_H0;//Смещение, L-PE

		DeviceParameterMemoryLocation.Add("EE_A_U_H1_NPE_EXT", 0x148);          //u_H1;//Выходное напряжение, N-PE
		DeviceParameterMemoryLocation.Add("EE_B_U_H1_NPE_EXT", 0x14c);          //u_H0;//Смещение, N-PE

		DeviceParameterMemoryLocation.Add("EE_A_U_THUMBTACK_INT", 0x160);       //u_H1;//Коэффициент выходного напряжения, клеммы прибора
		DeviceParameterMemoryLocation.Add("EE_B_U_THUMBTACK_INT", 0x164);       //u_H0;//смещение, клеммы прибора

		DeviceParameterMemoryLocation.Add("EE_A_U_BATT_INT", 0x168);            //u_H1;//Коэффициент выходного напряжения, вн.Батарея
		DeviceParameterMemoryLocation.Add("EE_B_U_BATT_INT", 0x16C);            //u_H0;//смещение, вн.Батарея

		// EE_RZW_1..3 (0x200..0x208) are separate cells from EE_RZW_15_1..3 (0x290..0x298),
		// although the comments describe both groups the same way.
		DeviceParameterMemoryLocation.Add("EE_RZW_1", 0x200);                   //Сопротивление заземления контура при измерении на переменном токе при токе 15мА
		DeviceParameterMemoryLocation.Add("EE_RZW_2", 0x204);
		DeviceParameterMemoryLocation.Add("EE_RZW_3", 0x208);

		DeviceParameterMemoryLocation.Add("EE_A_Z_U_H1_LPE", 0x210);            //u_H1;//cопротивление,L-PE
		DeviceParameterMemoryLocation.Add("EE_B_Z_U_H1_LPE", 0x214);            //u_H0;//сопротивление,L-PE

		DeviceParameterMemoryLocation.Add("EE_A_Z_U_H1_NPE", 0x230);            //u_H1;//сопротивление,N-PE
		DeviceParameterMemoryLocation.Add("EE_B_Z_U_H1_NPE", 0x234);            //u_H0;//сопротивление,N-PE

		DeviceParameterMemoryLocation.Add("EE_A_Z_U_H1_LN", 0x250);             //u_H1;//cопротивление,L-N
		DeviceParameterMemoryLocation.Add("EE_B_Z_U_H1_LN", 0x254);             //u_H0;//сопротивление,L-N

		DeviceParameterMemoryLocation.Add("EE_A_U_H1_UZ_EXT", 0x270);           //u_H1;//Выходное напряжение, клеммы
		DeviceParameterMemoryLocation.Add("EE_B_U_H1_UZ_EXT", 0x274);           //u_H0;//Смещение, клеммы

		// The RPE block interleaves by range. Each 16-byte row at 0x2A0, 0x2B0 and 0x2C0 holds
		// A_NPE, B_NPE, A_LPE and B_LPE at +0, +4, +8 and +12. For range 200, B_LPE is therefore
		// 0x2B0 + 12 = 0x2BC.
		DeviceParameterMemoryLocation.Add("EE_A_RPE_NPE_20", 0x2A0);            //RPE_NPE[20]
		DeviceParameterMemoryLocation.Add("EE_A_RPE_NPE_200", 0x2B0);           //RPE_NPE[200]
		DeviceParameterMemoryLocation.Add("EE_A_RPE_NPE_2000", 0x2C0);          //RPE_NPE[2000]

		DeviceParameterMemoryLocation.Add("EE_B_RPE_NPE_20", 0x2A4);            //RPE_NPE[20]
		DeviceParameterMemoryLocation.Add("EE_B_RPE_NPE_200", 0x2B4);           //RPE_NPE[200]
		DeviceParameterMemoryLocation.Add("EE_B_RPE_NPE_2000", 0x2C4);          //RPE_NPE[2000]

		DeviceParameterMemoryLocation.Add("EE_A_RPE_LPE_20", 0x2A8);            //RPE_L[20]
		DeviceParameterMemoryLocation.Add("EE_A_RPE_LPE_200", 0x2B8);           //RPE_L[200]
		DeviceParameterMemoryLocation.Add("EE_A_RPE_LPE_2000", 0x2C8);          //RPE_L[2000]

		DeviceParameterMemoryLocation.Add("EE_B_RPE_LPE_20", 0x2AC);            //RPE_L[20]
		DeviceParameterMemoryLocation.Add("EE_B_RPE_LPE_200", 0x2BC);           //RPE_L[200]
		DeviceParameterMemoryLocation.Add("EE_B_RPE_LPE_2000", 0x2CC);          //RPE_L[2000]

		// Both H2 pairs fill 0x2D0..0x2DC, which ends just before the wire constants at 0x2e0.
		DeviceParameterMemoryLocation.Add("EE_A_Z_U_H2_LPE", 0x2D0);            //u_H2; //Rizol, LPE
		DeviceParameterMemoryLocation.Add("EE_B_Z_U_H2_LPE", 0x2D4);            //u_H0; //Rizol, LPE

		DeviceParameterMemoryLocation.Add("EE_A_Z_U_H2_NPE", 0x2D8);            //u_H2; //Rizol, NPE
		DeviceParameterMemoryLocation.Add("EE_B_Z_U_H2_NPE", 0x2DC);            //u_H0; //Rizol, NPE
	}
}
