using System.Diagnostics.CodeAnalysis;

namespace Telbetor.Properties;

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder",
    "17.0.0.0")]
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
[System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
public class Resources
{
    private static global::System.Resources.ResourceManager resourceMan;

    private static global::System.Globalization.CultureInfo resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
        "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
        get
        {
            if (object.ReferenceEquals(resourceMan, null))
            {
                global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(
                    "Telbetor.Properties.Resources", typeof(Resources).Assembly);
                resourceMan = temp;
            }

            return resourceMan;
        }
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture
    {
        get
        {
            return resourceCulture;
        }

        set
        {
            resourceCulture = value;
        }
    }

    public static string C_Abort
    {
        get
        {
            return ResourceManager.GetString("C_Abort", resourceCulture);
        }
    }

    public static string C_ApplicationAboutBox
    {
        get
        {
            return ResourceManager.GetString("C_ApplicationAboutBox", resourceCulture);
        }
    }

    public static string C_AssembliesInformations
    {
        get
        {
            return ResourceManager.GetString("C_AssembliesInformations", resourceCulture);
        }
    }

    public static string C_Authentication
    {
        get
        {
            return ResourceManager.GetString("C_Authentication", resourceCulture);
        }
    }

    public static string C_Cancel
    {
        get
        {
            return ResourceManager.GetString("C_Cancel", resourceCulture);
        }
    }

    public static string C_Cancelled
    {
        get
        {
            return ResourceManager.GetString("C_Cancelled", resourceCulture);
        }
    }

    public static string C_Company
    {
        get
        {
            return ResourceManager.GetString("C_Company", resourceCulture);
        }
    }

    public static string C_Connecting
    {
        get
        {
            return ResourceManager.GetString("C_Connecting", resourceCulture);
        }
    }

    public static string C_ConnectionError
    {
        get
        {
            return ResourceManager.GetString("C_ConnectionError", resourceCulture);
        }
    }

    public static string C_Copyrigth
    {
        get
        {
            return ResourceManager.GetString("C_Copyrigth", resourceCulture);
        }
    }

    public static string C_Description
    {
        get
        {
            return ResourceManager.GetString("C_Description", resourceCulture);
        }
    }

    public static string C_DialogCaptionError
    {
        get
        {
            return ResourceManager.GetString("C_DialogCaptionError", resourceCulture);
        }
    }

    public static string C_DialogCaptionInformation
    {
        get
        {
            return ResourceManager.GetString("C_DialogCaptionInformation", resourceCulture);
        }
    }

    public static string C_DialogCaptionQuestion
    {
        get
        {
            return ResourceManager.GetString("C_DialogCaptionQuestion", resourceCulture);
        }
    }

    public static string C_DialogCaptionWarning
    {
        get
        {
            return ResourceManager.GetString("C_DialogCaptionWarning", resourceCulture);
        }
    }

    public static string C_Disconnecting
    {
        get
        {
            return ResourceManager.GetString("C_Disconnecting", resourceCulture);
        }
    }

    public static string C_Done
    {
        get
        {
            return ResourceManager.GetString("C_Done", resourceCulture);
        }
    }

    public static string C_Error
    {
        get
        {
            return ResourceManager.GetString("C_Error", resourceCulture);
        }
    }

    public static string C_File
    {
        get
        {
            return ResourceManager.GetString("C_File", resourceCulture);
        }
    }

    public static string C_FileCreated
    {
        get
        {
            return ResourceManager.GetString("C_FileCreated", resourceCulture);
        }
    }

    public static string C_FileLoad
    {
        get
        {
            return ResourceManager.GetString("C_FileLoad", resourceCulture);
        }
    }

    public static string C_FileModified
    {
        get
        {
            return ResourceManager.GetString("C_FileModified", resourceCulture);
        }
    }

    public static string C_FileName
    {
        get
        {
            return ResourceManager.GetString("C_FileName", resourceCulture);
        }
    }

    public static string C_FileSave
    {
        get
        {
            return ResourceManager.GetString("C_FileSave", resourceCulture);
        }
    }

    public static string C_Ignore
    {
        get
        {
            return ResourceManager.GetString("C_Ignore", resourceCulture);
        }
    }

    public static string C_LoggingIn
    {
        get
        {
            return ResourceManager.GetString("C_LoggingIn", resourceCulture);
        }
    }

    public static string C_No
    {
        get
        {
            return ResourceManager.GetString("C_No", resourceCulture);
        }
    }

    public static string C_Off
    {
        get
        {
            return ResourceManager.GetString("C_Off", resourceCulture);
        }
    }

    public static string C_OK
    {
        get
        {
            return ResourceManager.GetString("C_OK", resourceCulture);
        }
    }

    public static string C_On
    {
        get
        {
            return ResourceManager.GetString("C_On", resourceCulture);
        }
    }

    public static string C_Password
    {
        get
        {
            return ResourceManager.GetString("C_Password", resourceCulture);
        }
    }

    public static string C_PID
    {
        get
        {
            return ResourceManager.GetString("C_PID", resourceCulture);
        }
    }

    public static string C_Product
    {
        get
        {
            return ResourceManager.GetString("C_Product", resourceCulture);
        }
    }

    public static string C_ProductVersion
    {
        get
        {
            return ResourceManager.GetString("C_ProductVersion", resourceCulture);
        }
    }

    public static string C_Retry
    {
        get
        {
            return ResourceManager.GetString("C_Retry", resourceCulture);
        }
    }

    public static string C_SendingCanceled
    {
        get
        {
            return ResourceManager.GetString("C_SendingCanceled", resourceCulture);
        }
    }

    public static string C_Sent
    {
        get
        {
            return ResourceManager.GetString("C_Sent", resourceCulture);
        }
    }

    public static string C_SetOff
    {
        get
        {
            return ResourceManager.GetString("C_SetOff", resourceCulture);
        }
    }

    public static string C_SetOn
    {
        get
        {
            return ResourceManager.GetString("C_SetOn", resourceCulture);
        }
    }

    public static string C_Start
    {
        get
        {
            return ResourceManager.GetString("C_Start", resourceCulture);
        }
    }

    public static string C_StaySigned
    {
        get
        {
            return ResourceManager.GetString("C_StaySigned", resourceCulture);
        }
    }

    public static string C_Stop
    {
        get
        {
            return ResourceManager.GetString("C_Stop", resourceCulture);
        }
    }

    public static string C_Title
    {
        get
        {
            return ResourceManager.GetString("C_Title", resourceCulture);
        }
    }

    public static string C_Update
    {
        get
        {
            return ResourceManager.GetString("C_Update", resourceCulture);
        }
    }

    public static string C_UserName
    {
        get
        {
            return ResourceManager.GetString("C_UserName", resourceCulture);
        }
    }

    public static string C_VID
    {
        get
        {
            return ResourceManager.GetString("C_VID", resourceCulture);
        }
    }

    public static string C_Yes
    {
        get
        {
            return ResourceManager.GetString("C_Yes", resourceCulture);
        }
    }

    public static string E_AnswerIncorrect
    {
        get
        {
            return ResourceManager.GetString("E_AnswerIncorrect", resourceCulture);
        }
    }

    public static string E_BackgroundOperationNotInitialized
    {
        get
        {
            return ResourceManager.GetString("E_BackgroundOperationNotInitialized", resourceCulture);
        }
    }

    public static string E_CannotConvertValueToTargetType
    {
        get
        {
            return ResourceManager.GetString("E_CannotConvertValueToTargetType", resourceCulture);
        }
    }

    public static string E_CannotOpenHid
    {
        get
        {
            return ResourceManager.GetString("E_CannotOpenHid", resourceCulture);
        }
    }

    public static string E_CannotOpenSerialPort
    {
        get
        {
            return ResourceManager.GetString("E_CannotOpenSerialPort", resourceCulture);
        }
    }

    public static string E_CommandRefused
    {
        get
        {
            return ResourceManager.GetString("E_CommandRefused", resourceCulture);
        }
    }

    public static string E_DaslOnMeterErrorException
    {
        get
        {
            return ResourceManager.GetString("E_DaslOnMeterErrorException", resourceCulture);
        }
    }

    public static string E_DeviceDoesNotExist
    {
        get
        {
            return ResourceManager.GetString("E_DeviceDoesNotExist", resourceCulture);
        }
    }

    public static string E_DuplicatedSerialPort
    {
        get
        {
            return ResourceManager.GetString("E_DuplicatedSerialPort", resourceCulture);
        }
    }

    public static string E_FileInvalidFormatAtLine
    {
        get
        {
            return ResourceManager.GetString("E_FileInvalidFormatAtLine", resourceCulture);
        }
    }

    public static string E_HidClosed
    {
        get
        {
            return ResourceManager.GetString("E_HidClosed", resourceCulture);
        }
    }

    public static string E_IncorrectValue
    {
        get
        {
            return ResourceManager.GetString("E_IncorrectValue", resourceCulture);
        }
    }

    public static string E_InvalidPortName
    {
        get
        {
            return ResourceManager.GetString("E_InvalidPortName", resourceCulture);
        }
    }

    public static string E_InvalidPortSettings
    {
        get
        {
            return ResourceManager.GetString("E_InvalidPortSettings", resourceCulture);
        }
    }

    public static string E_NoComponentDataStoragePlaceAttribute
    {
        get
        {
            return ResourceManager.GetString("E_NoComponentDataStoragePlaceAttribute", resourceCulture);
        }
    }

    public static string E_NoResponse
    {
        get
        {
            return ResourceManager.GetString("E_NoResponse", resourceCulture);
        }
    }

    public static string E_OperationCancelledByUser
    {
        get
        {
            return ResourceManager.GetString("E_OperationCancelledByUser", resourceCulture);
        }
    }

    public static string E_OverlappedOperationTimedOut
    {
        get
        {
            return ResourceManager.GetString("E_OverlappedOperationTimedOut", resourceCulture);
        }
    }

    public static string E_PortAlreadyOpen
    {
        get
        {
            return ResourceManager.GetString("E_PortAlreadyOpen", resourceCulture);
        }
    }

    public static string E_PortClosed
    {
        get
        {
            return ResourceManager.GetString("E_PortClosed", resourceCulture);
        }
    }

    public static string E_PortOperationError
    {
        get
        {
            return ResourceManager.GetString("E_PortOperationError", resourceCulture);
        }
    }

    public static string E_SessionDetectParamsDirectory
    {
        get
        {
            return ResourceManager.GetString("E_SessionDetectParamsDirectory", resourceCulture);
        }
    }

    public static string E_TooManyBytesRequested
    {
        get
        {
            return ResourceManager.GetString("E_TooManyBytesRequested", resourceCulture);
        }
    }

    public static global::System.Drawing.Bitmap I_Refresh
    {
        get
        {
            object obj = ResourceManager.GetObject("I_Refresh", resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }

    public static string M_Attempts
    {
        get
        {
            return ResourceManager.GetString("M_Attempts", resourceCulture);
        }
    }

    public static string M_AuthenticationFailed
    {
        get
        {
            return ResourceManager.GetString("M_AuthenticationFailed", resourceCulture);
        }
    }

    public static string M_BytesTableInvalidSizeForDestinationType
    {
        get
        {
            return ResourceManager.GetString("M_BytesTableInvalidSizeForDestinationType", resourceCulture);
        }
    }

    public static string m_Canceling
    {
        get
        {
            return ResourceManager.GetString("m_Canceling", resourceCulture);
        }
    }

    public static string M_CannotInitializeConnection
    {
        get
        {
            return ResourceManager.GetString("M_CannotInitializeConnection", resourceCulture);
        }
    }

    public static string M_CheckingForUpdates
    {
        get
        {
            return ResourceManager.GetString("M_CheckingForUpdates", resourceCulture);
        }
    }

    public static string M_Correct
    {
        get
        {
            return ResourceManager.GetString("M_Correct", resourceCulture);
        }
    }

    public static string M_DataIncorrect
    {
        get
        {
            return ResourceManager.GetString("M_DataIncorrect", resourceCulture);
        }
    }

    public static string M_ErrorIncorrectNumericValue
    {
        get
        {
            return ResourceManager.GetString("M_ErrorIncorrectNumericValue", resourceCulture);
        }
    }

    public static string M_Excessive
    {
        get
        {
            return ResourceManager.GetString("M_Excessive", resourceCulture);
        }
    }

    public static string M_Failure
    {
        get
        {
            return ResourceManager.GetString("M_Failure", resourceCulture);
        }
    }

    public static string M_Incorrect
    {
        get
        {
            return ResourceManager.GetString("M_Incorrect", resourceCulture);
        }
    }

    public static string M_InitializingDeviceConnection
    {
        get
        {
            return ResourceManager.GetString("M_InitializingDeviceConnection", resourceCulture);
        }
    }

    public static string M_InvalidDataFormat
    {
        get
        {
            return ResourceManager.GetString("M_InvalidDataFormat", resourceCulture);
        }
    }

    public static string M_InvalidFileType
    {
        get
        {
            return ResourceManager.GetString("M_InvalidFileType", resourceCulture);
        }
    }

    public static string M_InvalidMaximumAuthenticationAttempts
    {
        get
        {
            return ResourceManager.GetString("M_InvalidMaximumAuthenticationAttempts", resourceCulture);
        }
    }

    public static string M_LoadingFile
    {
        get
        {
            return ResourceManager.GetString("M_LoadingFile", resourceCulture);
        }
    }

    public static string M_Missing
    {
        get
        {
            return ResourceManager.GetString("M_Missing", resourceCulture);
        }
    }

    public static string M_NoDataToDisplay
    {
        get
        {
            return ResourceManager.GetString("M_NoDataToDisplay", resourceCulture);
        }
    }

    public static string M_NoInputData
    {
        get
        {
            return ResourceManager.GetString("M_NoInputData", resourceCulture);
        }
    }

    public static string M_NoPassword
    {
        get
        {
            return ResourceManager.GetString("M_NoPassword", resourceCulture);
        }
    }

    public static string M_NoUserName
    {
        get
        {
            return ResourceManager.GetString("M_NoUserName", resourceCulture);
        }
    }

    public static string M_OperationSuccess
    {
        get
        {
            return ResourceManager.GetString("M_OperationSuccess", resourceCulture);
        }
    }

    public static string M_Oscilloscope_OnCanal
    {
        get
        {
            return ResourceManager.GetString("M_Oscilloscope_OnCanal", resourceCulture);
        }
    }

    public static string M_Oscilloscope_SetHorizontalScale
    {
        get
        {
            return ResourceManager.GetString("M_Oscilloscope_SetHorizontalScale", resourceCulture);
        }
    }

    public static string M_Oscilloscope_SetVerticalScale
    {
        get
        {
            return ResourceManager.GetString("M_Oscilloscope_SetVerticalScale", resourceCulture);
        }
    }

    public static string M_PasswordIncorrectFormat
    {
        get
        {
            return ResourceManager.GetString("M_PasswordIncorrectFormat", resourceCulture);
        }
    }

    public static string M_ProcedureFailed
    {
        get
        {
            return ResourceManager.GetString("M_ProcedureFailed", resourceCulture);
        }
    }

    public static string M_ResourcesAccessError
    {
        get
        {
            return ResourceManager.GetString("M_ResourcesAccessError", resourceCulture);
        }
    }

    public static string M_Retry
    {
        get
        {
            return ResourceManager.GetString("M_Retry", resourceCulture);
        }
    }

    public static string M_SavingFile
    {
        get
        {
            return ResourceManager.GetString("M_SavingFile", resourceCulture);
        }
    }

    public static string M_SelectSerialPort
    {
        get
        {
            return ResourceManager.GetString("M_SelectSerialPort", resourceCulture);
        }
    }

    public static string M_SMTPClientException
    {
        get
        {
            return ResourceManager.GetString("M_SMTPClientException", resourceCulture);
        }
    }

    public static string M_TypeMustBeSerializable
    {
        get
        {
            return ResourceManager.GetString("M_TypeMustBeSerializable", resourceCulture);
        }
    }

    public static string M_Update
    {
        get
        {
            return ResourceManager.GetString("M_Update", resourceCulture);
        }
    }

    public static string M_UpdateAvailable
    {
        get
        {
            return ResourceManager.GetString("M_UpdateAvailable", resourceCulture);
        }
    }

    public static string M_UserNameIncorrectFormat
    {
        get
        {
            return ResourceManager.GetString("M_UserNameIncorrectFormat", resourceCulture);
        }
    }

    public static string M_ValuesEqualsZero
    {
        get
        {
            return ResourceManager.GetString("M_ValuesEqualsZero", resourceCulture);
        }
    }

    public static string U_Ah
    {
        get
        {
            return ResourceManager.GetString("U_Ah", resourceCulture);
        }
    }

    public static string U_Amper
    {
        get
        {
            return ResourceManager.GetString("U_Amper", resourceCulture);
        }
    }

    public static string U_Bit
    {
        get
        {
            return ResourceManager.GetString("U_Bit", resourceCulture);
        }
    }

    public static string U_Celsius
    {
        get
        {
            return ResourceManager.GetString("U_Celsius", resourceCulture);
        }
    }

    public static string U_Coulomb
    {
        get
        {
            return ResourceManager.GetString("U_Coulomb", resourceCulture);
        }
    }

    public static string U_Coulombs
    {
        get
        {
            return ResourceManager.GetString("U_Coulombs", resourceCulture);
        }
    }

    public static string U_dB
    {
        get
        {
            return ResourceManager.GetString("U_dB", resourceCulture);
        }
    }

    public static string U_Degree
    {
        get
        {
            return ResourceManager.GetString("U_Degree", resourceCulture);
        }
    }

    public static string U_Dimensionless
    {
        get
        {
            return ResourceManager.GetString("U_Dimensionless", resourceCulture);
        }
    }

    public static string U_Fahrenheit
    {
        get
        {
            return ResourceManager.GetString("U_Fahrenheit", resourceCulture);
        }
    }

    public static string U_Farad
    {
        get
        {
            return ResourceManager.GetString("U_Farad", resourceCulture);
        }
    }

    public static string U_Feet
    {
        get
        {
            return ResourceManager.GetString("U_Feet", resourceCulture);
        }
    }

    public static string U_Giga
    {
        get
        {
            return ResourceManager.GetString("U_Giga", resourceCulture);
        }
    }

    public static string U_Henry
    {
        get
        {
            return ResourceManager.GetString("U_Henry", resourceCulture);
        }
    }

    public static string U_Hertz
    {
        get
        {
            return ResourceManager.GetString("U_Hertz", resourceCulture);
        }
    }

    public static string U_Kilo
    {
        get
        {
            return ResourceManager.GetString("U_Kilo", resourceCulture);
        }
    }

    public static string U_Lux
    {
        get
        {
            return ResourceManager.GetString("U_Lux", resourceCulture);
        }
    }

    public static string U_Mega
    {
        get
        {
            return ResourceManager.GetString("U_Mega", resourceCulture);
        }
    }

    public static string U_Metre
    {
        get
        {
            return ResourceManager.GetString("U_Metre", resourceCulture);
        }
    }

    public static string U_Micro
    {
        get
        {
            return ResourceManager.GetString("U_Micro", resourceCulture);
        }
    }

    public static string U_Mili
    {
        get
        {
            return ResourceManager.GetString("U_Mili", resourceCulture);
        }
    }

    public static string U_Nano
    {
        get
        {
            return ResourceManager.GetString("U_Nano", resourceCulture);
        }
    }

    public static string U_Ohm
    {
        get
        {
            return ResourceManager.GetString("U_Ohm", resourceCulture);
        }
    }

    public static string U_Ohm_ft
    {
        get
        {
            return ResourceManager.GetString("U_Ohm_ft", resourceCulture);
        }
    }

    public static string U_Ohm_m
    {
        get
        {
            return ResourceManager.GetString("U_Ohm_m", resourceCulture);
        }
    }

    public static string U_Percent
    {
        get
        {
            return ResourceManager.GetString("U_Percent", resourceCulture);
        }
    }

    public static string U_Pico
    {
        get
        {
            return ResourceManager.GetString("U_Pico", resourceCulture);
        }
    }

    public static string U_Second
    {
        get
        {
            return ResourceManager.GetString("U_Second", resourceCulture);
        }
    }

    public static string U_Tera
    {
        get
        {
            return ResourceManager.GetString("U_Tera", resourceCulture);
        }
    }

    public static string U_VA
    {
        get
        {
            return ResourceManager.GetString("U_VA", resourceCulture);
        }
    }

    public static string U_var
    {
        get
        {
            return ResourceManager.GetString("U_var", resourceCulture);
        }
    }

    public static string U_Volt
    {
        get
        {
            return ResourceManager.GetString("U_Volt", resourceCulture);
        }
    }

    public static string U_VoltAc
    {
        get
        {
            return ResourceManager.GetString("U_VoltAc", resourceCulture);
        }
    }

    public static string U_VoltDc
    {
        get
        {
            return ResourceManager.GetString("U_VoltDc", resourceCulture);
        }
    }

    public static string U_VoltPerSecond
    {
        get
        {
            return ResourceManager.GetString("U_VoltPerSecond", resourceCulture);
        }
    }

    public static string U_Watt
    {
        get
        {
            return ResourceManager.GetString("U_Watt", resourceCulture);
        }
    }

    public static string U_WattPerMetreSquare
    {
        get
        {
            return ResourceManager.GetString("U_WattPerMetreSquare", resourceCulture);
        }
    }
}
