/*
 * Event codes as values that fit in one byte, in three bands: 0x00 to 0x0F control the meter, 0x40
 * to 0x42 select the mains system, and the codes from 0xc0 save default coefficients.
 */
namespace Telbetor.Devices.Products.Communication.Eeprom.Families.PAT.PAT86.Enums;

public enum Event
{
    Start                    = 0x00,
    Stop                     = 0x01,
    ClearErrorsStateIdle     = 0x02,
    PowerDown                = 0x03,
    PromptOk                 = 0x04,
    StartPreMeasure          = 0x05,
    ClearKeyPowerPressed     = 0x06,
    CalibrationMode          = 0x07,
    NovodworskiSetState      = 0x08,
    NovodworskiResetState    = 0x09,
    UserValidatePass         = 0x0A,
    UserValidateFail         = 0x0B,
    UserMode                 = 0x0C,
    FinishPremeasure         = 0x0D,
    Suspend                  = 0x0E,
    WakeUp                   = 0x0F,


    SetMainsIT               = 0x40,
    SetMainsTN               = 0x41,
    SetMainsTT               = 0x42,

    /// <summary>
    /// The coefficient codes overlap between product families, so 0xc0 is SaveDefaultCoeff,
    /// SaveDefaultCoeffPat80, SaveDefaultCoeffMpi506 and several others at once. The value cannot
    /// tell them apart, ToString may show any of these names, and a switch cannot list two of them
    /// as separate cases.
    /// </summary>
    SaveDefaultCoeff         = 0xc0,
    SaveDefaultCoeffPat80    = 0xc0,
    SaveDefaultCoeffPat85    = 0xc1,
    SaveDefaultCoeffPat86    = 0xc2,
    SaveDefaultCoeffPat95r   = 0xc3,
    SaveDefaultCoeffPat97    = 0xc4,
    SaveDefaultCoeffPat97r   = 0xc5,
    SaveDefaultCoeffPat98    = 0xc6,

    SaveDefaultCoeffMpi506   = 0xc0,
    SaveDefaultCoeffMpi502F  = 0xc1,
    SaveDefaultCoeffMzc304F  = 0xc2,
    SaveDefaultCoeffMpi507   = 0xc3,

    SaveDefaultCoeffMic2511  = 0xc0,
    SaveDefaultCoeffPvm1530  = 0xc0,
    SaveDefaultCoeffEvse100  = 0xc0,

    SaveDefaultCoeffMPI515   = 0xc0,
    SaveDefaultCoeffMPI516   = 0xc1,

    SaveDefaultCoeffFt01     = 0xc0,
};
