/*
 * Stores the memory addresses of the electronic calibration coefficients under their names when a
 * derived MIC15k1 controller is constructed, so that lookups by name in the inherited
 * DeviceParameterMemoryLocation table resolve to device addresses. The class is abstract and only
 * fills that table; serial communication and frame building come from the MIC15k1SerialController
 * base through its generic arguments.
 */
using Telbetor.Devices.Products.Communication.Eeprom.Families.MIC15k1;

namespace Telbetor.Devices.Products.Major.MIC.MIC5010
{
    /// <summary>
    /// Паттерн для MIC15k1
    /// </summary>
    public abstract class MIC15k1PatternSerialController
    : MIC15k1SerialController<
    MIC15k1SerialPortCommunication<
    MIC15k1FrameBuilder>,
    MIC15k1FrameBuilder>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public MIC15k1PatternSerialController()
        {
            /** Добавляем в словарь адреса параметров электронного калибровочного коэффициента.
            */
            DeviceParameterMemoryLocation.Add("U_RISO_0H_A", 0x1800);                   
            // The U_RISO block runs from 0x1800 to 0x1824 as five _A/_B pairs (0H, 0L, 1, 2, 3),
            // each address 4 above the previous one; for example U_RISO_2_A is the seventh entry,
            // 0x1800 + 6 * 4 = 0x1818.
            DeviceParameterMemoryLocation.Add("U_RISO_0H_B", 0x1804);                       
            DeviceParameterMemoryLocation.Add("U_RISO_0L_A", 0x1808);                               
            DeviceParameterMemoryLocation.Add("U_RISO_0L_B", 0x180C);                                   
            DeviceParameterMemoryLocation.Add("U_RISO_1_A", 0x1810);                                       
            DeviceParameterMemoryLocation.Add("U_RISO_1_B", 0x1814);                                           
            DeviceParameterMemoryLocation.Add("U_RISO_2_A", 0x1818);                                                           
            DeviceParameterMemoryLocation.Add("U_RISO_2_B", 0x181C);                    
            DeviceParameterMemoryLocation.Add("U_RISO_3_A", 0x1820);                            
            DeviceParameterMemoryLocation.Add("U_RISO_3_B", 0x1824);                    
            // The I_ADS_Riso pairs for indices 0 to 5 follow directly, taking twelve slots from
            // 0x1828 to 0x1854. Every address is written out literally, so adding or removing an
            // entry shifts nothing else, and a new entry needs a free address chosen by hand.
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_0_A", 0x1828);                
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_0_B", 0x182C);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_1_A", 0x1830);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_1_B", 0x1834);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_2_A", 0x1838);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_2_B", 0x183C);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_3_A", 0x1840);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_3_B", 0x1844);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_4_A", 0x1848);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_4_B", 0x184C);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_5_A", 0x1850);    
            DeviceParameterMemoryLocation.Add("I_ADS_Riso_5_B", 0x1854);    
            // I_uP_Riso repeats the I_ADS_Riso layout with the same indices, shifted by 0x30
            // (0x1858 - 0x1828); for example I_uP_Riso_3_B is 0x1844 + 0x30 = 0x1874.
            DeviceParameterMemoryLocation.Add("I_uP_Riso_0_A", 0x1858);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_0_B", 0x185C);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_1_A", 0x1860);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_1_B", 0x1864);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_2_A", 0x1868);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_2_B", 0x186C);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_3_A", 0x1870);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_3_B", 0x1874);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_4_A", 0x1878);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_4_B", 0x187C);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_5_A", 0x1880);     
            DeviceParameterMemoryLocation.Add("I_uP_Riso_5_B", 0x1884);     
            // The OUT and CAP feedback groups each hold four _A/_B pairs and sit 0x20 apart, so
            // DAC_U_FB_OUT_2_A at 0x1898 lines up with DAC_U_FB_CAP_2_A at 0x18B8.
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_0_A", 0x1888);  
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_0_B", 0x188C);  
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_1_A", 0x1890);  
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_1_B", 0x1894);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_2_A", 0x1898);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_2_B", 0x189C);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_3_A", 0x18A0);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_OUT_3_B", 0x18A4);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_0_A", 0x18A8);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_0_B", 0x18AC);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_1_A", 0x18B0);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_1_B", 0x18B4);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_2_A", 0x18B8);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_2_B", 0x18BC);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_3_A", 0x18C0);
            DeviceParameterMemoryLocation.Add("DAC_U_FB_CAP_3_B", 0x18C4);  
            // R_DIS is the only entry without an _A/_B partner, but the next slot still starts 4
            // bytes later, at 0x18CC.
            DeviceParameterMemoryLocation.Add("R_DIS", 0x18C8);            
            // The five current-limit entries take consecutive slots from 0x18CC to 0x18DC. There
            // is one slot per value in the name (1, 3, 5, 7, 10), not one per running index.
            DeviceParameterMemoryLocation.Add("CURRENT_LIMIT_1_MA", 0x18CC);
            DeviceParameterMemoryLocation.Add("CURRENT_LIMIT_3_MA", 0x18D0);
            DeviceParameterMemoryLocation.Add("CURRENT_LIMIT_5_MA", 0x18D4);
            DeviceParameterMemoryLocation.Add("CURRENT_LIMIT_7_MA", 0x18D8);
            DeviceParameterMemoryLocation.Add("CURRENT_LIMIT_10_MA", 0x18DC);
            // The WNZ entries close the unbroken run at 0x18EC, which makes (0x18EC - 0x1800) / 4
            // + 1 = 60 slots from the start of the table.
            DeviceParameterMemoryLocation.Add("WNZ_INT_A", 0x18E0);        
            DeviceParameterMemoryLocation.Add("WNZ_INT_B", 0x18E4);        
            DeviceParameterMemoryLocation.Add("WNZ_CNT_A", 0x18E8);        
            DeviceParameterMemoryLocation.Add("WNZ_CNT_B", 0x18EC);        
            // LASTCALIBRATION does not follow the 4-byte grid of the other entries. 0x18FA lies 14
            // bytes past the last coefficient slot, and 0x18F0 to 0x18F9 have no name.
            DeviceParameterMemoryLocation.Add("LASTCALIBRATION", 0x18FA);                                     
        }
    }
}
