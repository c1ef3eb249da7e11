namespace Telbetor.Devices.Products.Major.Properties;

/// <summary>
///     Strongly typed resource class for the product names and controller descriptions of the Major products.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public class Resources
{
    private static global::System.Resources.ResourceManager? resourceMan;

    private static global::System.Globalization.CultureInfo? resourceCulture;

    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal Resources()
    {
    }

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager =>
        resourceMan ??= new global::System.Resources.ResourceManager("Telbetor.Devices.Products.Major.Properties.Resources", typeof(Resources).Assembly);

    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo? Culture
    {
        get => resourceCulture;
        set => resourceCulture = value;
    }

    /// <summary>
    ///     Looks up a localized string similar to AHV-3.
    /// </summary>
    public static string AHV3 => ResourceManager.GetString("AHV3", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to AHV-3 serial port controller.
    /// </summary>
    public static string CID_AHV3SerialController => ResourceManager.GetString("CID_AHV3SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to AKUTESTER-1 serial port controller.
    /// </summary>
    public static string CID_AKUTESTER1SerialController => ResourceManager.GetString("CID_AKUTESTER1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to AUTOISO-2511 serial port controller.
    /// </summary>
    public static string CID_AUTOISO2511SerialController => ResourceManager.GetString("CID_AUTOISO2511SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to AutoISO2500 serial port controller.
    /// </summary>
    public static string CID_AutoISO2500SerialController => ResourceManager.GetString("CID_AutoISO2500SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to AutoISO5000 serial port controller.
    /// </summary>
    public static string CID_AutoISO5000SerialController => ResourceManager.GetString("CID_AutoISO5000SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMM-11 serial port controller.
    /// </summary>
    public static string CID_CMM11SerialController => ResourceManager.GetString("CID_CMM11SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMM-30 serial port controller.
    /// </summary>
    public static string CID_CMM30SerialController => ResourceManager.GetString("CID_CMM30SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMM-40 serial port controller.
    /// </summary>
    public static string CID_CMM40SerialController => ResourceManager.GetString("CID_CMM40SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMM-60 serial port controller.
    /// </summary>
    public static string CID_CMM60SerialController => ResourceManager.GetString("CID_CMM60SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-1006 serial port controller.
    /// </summary>
    public static string CID_CMP1006SerialController => ResourceManager.GetString("CID_CMP1006SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-100 serial port controller.
    /// </summary>
    public static string CID_CMP100SerialController => ResourceManager.GetString("CID_CMP100SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-1010 serial port controller.
    /// </summary>
    public static string CID_CMP1010SerialController => ResourceManager.GetString("CID_CMP1010SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-1015PV serial port controller.
    /// </summary>
    public static string CID_CMP1015PVSerialController => ResourceManager.GetString("CID_CMP1015PVSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-2000 serial port controller.
    /// </summary>
    public static string CID_CMP2000SerialController => ResourceManager.GetString("CID_CMP2000SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-200F serial port controller.
    /// </summary>
    public static string CID_CMP200FSerialController => ResourceManager.GetString("CID_CMP200FSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to ERP-1 serial port controller.
    /// </summary>
    public static string CID_ERP1SerialController => ResourceManager.GetString("CID_ERP1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-01 serial port controller.
    /// </summary>
    public static string CID_EVSE01SerialController => ResourceManager.GetString("CID_EVSE01SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 cross control board serial port controller.
    /// </summary>
    public static string CID_EVSE100CCSerialController => ResourceManager.GetString("CID_EVSE100CCSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 charger USB board serial port controller.
    /// </summary>
    public static string CID_EVSE100CUSerialController => ResourceManager.GetString("CID_EVSE100CUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 measurement board serial port controller.
    /// </summary>
    public static string CID_EVSE100MBSerialController => ResourceManager.GetString("CID_EVSE100MBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 serial port controller.
    /// </summary>
    public static string CID_EVSE100SerialController => ResourceManager.GetString("CID_EVSE100SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to FT-01 flash test board serial port controller.
    /// </summary>
    public static string CID_FT01FTSerialController => ResourceManager.GetString("CID_FT01FTSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to IRM-1LoRa serial port controller.
    /// </summary>
    public static string CID_IRM1LoRaSerialController => ResourceManager.GetString("CID_IRM1LoRaSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to IRM-1 serial port controller.
    /// </summary>
    public static string CID_IRM1SerialController => ResourceManager.GetString("CID_IRM1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKD-2500 serial port controller.
    /// </summary>
    public static string CID_LKD2500SerialController => ResourceManager.GetString("CID_LKD2500SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKN-2500 serial port controller.
    /// </summary>
    public static string CID_LKN2500SerialController => ResourceManager.GetString("CID_LKN2500SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKN-720 serial port controller.
    /// </summary>
    public static string CID_LKN720SerialController => ResourceManager.GetString("CID_LKN720SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKO-720 serial port controller.
    /// </summary>
    public static string CID_LKO720SerialController => ResourceManager.GetString("CID_LKO720SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LP-10B serial port controller.
    /// </summary>
    public static string CID_LP10BSerialController => ResourceManager.GetString("CID_LP10BSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LP-1 serial port controller.
    /// </summary>
    public static string CID_LP1SerialController => ResourceManager.GetString("CID_LP1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-10A serial port controller.
    /// </summary>
    public static string CID_LXP10ASerialController => ResourceManager.GetString("CID_LXP10ASerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-10B serial port controller.
    /// </summary>
    public static string CID_LXP10BSerialController => ResourceManager.GetString("CID_LXP10BSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-1 serial port controller.
    /// </summary>
    public static string CID_LXP1SerialController => ResourceManager.GetString("CID_LXP1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-2 serial port controller.
    /// </summary>
    public static string CID_LXP2SerialController => ResourceManager.GetString("CID_LXP2SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LoRa serial port controller.
    /// </summary>
    public static string CID_LoRaSerialController => ResourceManager.GetString("CID_LoRaSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO EasiPAT 10 serial port controller.
    /// </summary>
    public static string CID_METROEasiPAT10SerialController => ResourceManager.GetString("CID_METROEasiPAT10SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO EasiPAT 2 serial port controller.
    /// </summary>
    public static string CID_METROEasiPAT2SerialController => ResourceManager.GetString("CID_METROEasiPAT2SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO iPAT serial port controller.
    /// </summary>
    public static string CID_METROiPATSerialController => ResourceManager.GetString("CID_METROiPATSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-10 serial port controller.
    /// </summary>
    public static string CID_MIC10SerialController => ResourceManager.GetString("CID_MIC10SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-10k1 serial port controller.
    /// </summary>
    public static string CID_MIC10k1SerialController => ResourceManager.GetString("CID_MIC10k1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-15k1 serial port controller.
    /// </summary>
    public static string CID_MIC15k1SerialController => ResourceManager.GetString("CID_MIC15k1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2500 serial port controller.
    /// </summary>
    public static string CID_MIC2500SerialController => ResourceManager.GetString("CID_MIC2500SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2501 serial port controller.
    /// </summary>
    public static string CID_MIC2501SerialController => ResourceManager.GetString("CID_MIC2501SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2505 serial port controller.
    /// </summary>
    public static string CID_MIC2505SerialController => ResourceManager.GetString("CID_MIC2505SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2510 serial port controller.
    /// </summary>
    public static string CID_MIC2510SerialController => ResourceManager.GetString("CID_MIC2510SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2511 charger USB board serial port controller.
    /// </summary>
    public static string CID_MIC2511CUSerialController => ResourceManager.GetString("CID_MIC2511CUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2511 measurement board serial port controller.
    /// </summary>
    public static string CID_MIC2511MBSerialController => ResourceManager.GetString("CID_MIC2511MBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2511 serial port controller.
    /// </summary>
    public static string CID_MIC2511SerialController => ResourceManager.GetString("CID_MIC2511SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2 ObvoLix serial port controller.
    /// </summary>
    public static string CID_MIC2ObvoLixSerialController => ResourceManager.GetString("CID_MIC2ObvoLixSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-30 serial port controller.
    /// </summary>
    public static string CID_MIC30SerialController => ResourceManager.GetString("CID_MIC30SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5001 serial port controller.
    /// </summary>
    public static string CID_MIC5001SerialController => ResourceManager.GetString("CID_MIC5001SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5005 serial port controller.
    /// </summary>
    public static string CID_MIC5005SerialController => ResourceManager.GetString("CID_MIC5005SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5010 serial port controller.
    /// </summary>
    public static string CID_MIC5010SerialController => ResourceManager.GetString("CID_MIC5010SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5050 serial port controller.
    /// </summary>
    public static string CID_MIC5050SerialController => ResourceManager.GetString("CID_MIC5050SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5 serial port controller.
    /// </summary>
    public static string CID_MIC5SerialController => ResourceManager.GetString("CID_MIC5SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RS2 serial port controller.
    /// </summary>
    public static string CID_MICRS2SerialController => ResourceManager.GetString("CID_MICRS2SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MICRS-3 serial port controller.
    /// </summary>
    public static string CID_MICRS3SerialController => ResourceManager.GetString("CID_MICRS3SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RS485 serial port controller.
    /// </summary>
    public static string CID_MICRS485SerialController => ResourceManager.GetString("CID_MICRS485SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-620 serial port controller.
    /// </summary>
    public static string CID_MMR620SerialController => ResourceManager.GetString("CID_MMR620SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-630 serial port controller.
    /// </summary>
    public static string CID_MMR630SerialController => ResourceManager.GetString("CID_MMR630SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-640 serial port controller.
    /// </summary>
    public static string CID_MMR640SerialController => ResourceManager.GetString("CID_MMR640SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-6500 serial port controller.
    /// </summary>
    public static string CID_MMR6500SerialController => ResourceManager.GetString("CID_MMR6500SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-650 serial port controller.
    /// </summary>
    public static string CID_MMR650SerialController => ResourceManager.GetString("CID_MMR650SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-6700 serial port controller.
    /// </summary>
    public static string CID_MMR6700SerialController => ResourceManager.GetString("CID_MMR6700SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-502 serial port controller.
    /// </summary>
    public static string CID_MPI502SerialController => ResourceManager.GetString("CID_MPI502SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-515 serial port controller.
    /// </summary>
    public static string CID_MPI515SerialController => ResourceManager.GetString("CID_MPI515SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-516 serial port controller.
    /// </summary>
    public static string CID_MPI516SerialController => ResourceManager.GetString("CID_MPI516SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51X charger USB board serial port controller.
    /// </summary>
    public static string CID_MPI51XCUSerialController => ResourceManager.GetString("CID_MPI51XCUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51X measurement board serial port controller.
    /// </summary>
    public static string CID_MPI51XMBSerialController => ResourceManager.GetString("CID_MPI51XMBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51x serial port controller.
    /// </summary>
    public static string CID_MPI51XSerialController => ResourceManager.GetString("CID_MPI51XSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-520 serial port controller.
    /// </summary>
    public static string CID_MPI520SerialController => ResourceManager.GetString("CID_MPI520SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-525 serial port controller.
    /// </summary>
    public static string CID_MPI525SerialController => ResourceManager.GetString("CID_MPI525SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-530 serial port controller.
    /// </summary>
    public static string CID_MPI530SerialController => ResourceManager.GetString("CID_MPI530SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-535 serial port controller.
    /// </summary>
    public static string CID_MPI535SerialController => ResourceManager.GetString("CID_MPI535SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-536 serial port controller.
    /// </summary>
    public static string CID_MPI536SerialController => ResourceManager.GetString("CID_MPI536SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-540Pq serial port controller.
    /// </summary>
    public static string CID_MPI540PqSerialController => ResourceManager.GetString("CID_MPI540PqSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-540 serial port controller.
    /// </summary>
    public static string CID_MPI540SerialController => ResourceManager.GetString("CID_MPI540SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPU-1 serial port controller.
    /// </summary>
    public static string CID_MPU1SerialController => ResourceManager.GetString("CID_MPU1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRP-201 serial port controller.
    /// </summary>
    public static string CID_MRP201SerialController => ResourceManager.GetString("CID_MRP201SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-10 serial port controller.
    /// </summary>
    public static string CID_MRU10SerialController => ResourceManager.GetString("CID_MRU10SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-11 serial port controller.
    /// </summary>
    public static string CID_MRU11SerialController => ResourceManager.GetString("CID_MRU11SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-120 serial port controller.
    /// </summary>
    public static string CID_MRU120SerialController => ResourceManager.GetString("CID_MRU120SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-200 serial port controller.
    /// </summary>
    public static string CID_MRU200SerialController => ResourceManager.GetString("CID_MRU200SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-20 serial port controller.
    /// </summary>
    public static string CID_MRU20SerialController => ResourceManager.GetString("CID_MRU20SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-21 serial port controller.
    /// </summary>
    public static string CID_MRU21SerialController => ResourceManager.GetString("CID_MRU21SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-30 serial port controller.
    /// </summary>
    public static string CID_MRU30SerialController => ResourceManager.GetString("CID_MRU30SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-20E serial port controller.
    /// </summary>
    public static string CID_MZC20ESerialController => ResourceManager.GetString("CID_MZC20ESerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-304 serial port controller.
    /// </summary>
    public static string CID_MZC304SerialController => ResourceManager.GetString("CID_MZC304SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-305 serial port controller.
    /// </summary>
    public static string CID_MZC305SerialController => ResourceManager.GetString("CID_MZC305SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-306 serial port controller.
    /// </summary>
    public static string CID_MZC306SerialController => ResourceManager.GetString("CID_MZC306SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-310S serial port controller.
    /// </summary>
    public static string CID_MZC310SSerialController => ResourceManager.GetString("CID_MZC310SSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-320S serial port controller.
    /// </summary>
    public static string CID_MZC320SSerialController => ResourceManager.GetString("CID_MZC320SSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-330S serial port controller.
    /// </summary>
    public static string CID_MZC330SSerialController => ResourceManager.GetString("CID_MZC330SSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-340-PV serial port controller.
    /// </summary>
    public static string CID_MZC340PVSerialController => ResourceManager.GetString("CID_MZC340PVSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to P-4 serial port controller.
    /// </summary>
    public static string CID_P4SerialController => ResourceManager.GetString("CID_P4SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to P-5 serial port controller.
    /// </summary>
    public static string CID_P5SerialController => ResourceManager.GetString("CID_P5SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to P-6 serial port controller.
    /// </summary>
    public static string CID_P6SerialController => ResourceManager.GetString("CID_P6SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-10 serial port controller.
    /// </summary>
    public static string CID_PAT10SerialController => ResourceManager.GetString("CID_PAT10SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-1 serial port controller.
    /// </summary>
    public static string CID_PAT1SerialController => ResourceManager.GetString("CID_PAT1SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-2E serial port controller.
    /// </summary>
    public static string CID_PAT2ESerialController => ResourceManager.GetString("CID_PAT2ESerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-2 serial port controller.
    /// </summary>
    public static string CID_PAT2SerialController => ResourceManager.GetString("CID_PAT2SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-800 serial port controller.
    /// </summary>
    public static string CID_PAT800SerialController => ResourceManager.GetString("CID_PAT800SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-805 serial port controller.
    /// </summary>
    public static string CID_PAT805SerialController => ResourceManager.GetString("CID_PAT805SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-806 serial port controller.
    /// </summary>
    public static string CID_PAT806SerialController => ResourceManager.GetString("CID_PAT806SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-80 serial port controller.
    /// </summary>
    public static string CID_PAT80SerialController => ResourceManager.GetString("CID_PAT80SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-810 serial port controller.
    /// </summary>
    public static string CID_PAT810SerialController => ResourceManager.GetString("CID_PAT810SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-815 serial port controller.
    /// </summary>
    public static string CID_PAT815SerialController => ResourceManager.GetString("CID_PAT815SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-820 serial port controller.
    /// </summary>
    public static string CID_PAT820SerialController => ResourceManager.GetString("CID_PAT820SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-85 serial port controller.
    /// </summary>
    public static string CID_PAT85SerialController => ResourceManager.GetString("CID_PAT85SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-86 serial port controller.
    /// </summary>
    public static string CID_PAT86SerialController => ResourceManager.GetString("CID_PAT86SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-90 serial port controller.
    /// </summary>
    public static string CID_PAT90SerialController => ResourceManager.GetString("CID_PAT90SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95R charger USB board serial port controller.
    /// </summary>
    public static string CID_PAT95RCUSerialController => ResourceManager.GetString("CID_PAT95RCUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95R measurement board serial port controller.
    /// </summary>
    public static string CID_PAT95RMBSerialController => ResourceManager.GetString("CID_PAT95RMBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95R serial port controller.
    /// </summary>
    public static string CID_PAT95RSerialController => ResourceManager.GetString("CID_PAT95RSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95 serial port controller.
    /// </summary>
    public static string CID_PAT95SerialController => ResourceManager.GetString("CID_PAT95SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-96 serial port controller.
    /// </summary>
    public static string CID_PAT96SerialController => ResourceManager.GetString("CID_PAT96SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-97 cross control board serial port controller.
    /// </summary>
    public static string CID_PAT97CCSerialController => ResourceManager.GetString("CID_PAT97CCSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 cross control board serial port controller.
    /// </summary>
    public static string CID_PAT98CCSerialController => ResourceManager.GetString("CID_PAT98CCSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 charger USB board serial port controller.
    /// </summary>
    public static string CID_PAT98CUSerialController => ResourceManager.GetString("CID_PAT98CUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 measurement board serial port controller.
    /// </summary>
    public static string CID_PAT98MBSerialController => ResourceManager.GetString("CID_PAT98MBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 MPI serial port controller.
    /// </summary>
    public static string CID_PAT98MPISerialController => ResourceManager.GetString("CID_PAT98MPISerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 serial port controller.
    /// </summary>
    public static string CID_PAT98SerialController => ResourceManager.GetString("CID_PAT98SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-700 serial port controller.
    /// </summary>
    public static string CID_PQM700SerialController => ResourceManager.GetString("CID_PQM700SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-701 serial port controller.
    /// </summary>
    public static string CID_PQM701SerialController => ResourceManager.GetString("CID_PQM701SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-707 serial port controller.
    /// </summary>
    public static string CID_PQM707SerialController => ResourceManager.GetString("CID_PQM707SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-750 serial port controller.
    /// </summary>
    public static string CID_PQM750SerialController => ResourceManager.GetString("CID_PQM750SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1020 serial port controller.
    /// </summary>
    public static string CID_PVM1020SerialController => ResourceManager.GetString("CID_PVM1020SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1021 serial port controller.
    /// </summary>
    public static string CID_PVM1021SerialController => ResourceManager.GetString("CID_PVM1021SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1530 charger USB board serial port controller.
    /// </summary>
    public static string CID_PVM1530CUSerialController => ResourceManager.GetString("CID_PVM1530CUSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1530 measurement board serial port controller.
    /// </summary>
    public static string CID_PVM1530MBSerialController => ResourceManager.GetString("CID_PVM1530MBSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1530 serial port controller.
    /// </summary>
    public static string CID_PVM1530SerialController => ResourceManager.GetString("CID_PVM1530SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to QuariRoMP10 serial port controller.
    /// </summary>
    public static string CID_QuariRoMP10SerialController => ResourceManager.GetString("CID_QuariRoMP10SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to TDR-43XMeasBoard serial port controller.
    /// </summary>
    public static string CID_TDR43XMeasBoardSerialController => ResourceManager.GetString("CID_TDR43XMeasBoardSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to TDR-43X serial port controller.
    /// </summary>
    public static string CID_TDR43XSerialController => ResourceManager.GetString("CID_TDR43XSerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-01 UK serial port controller.
    /// </summary>
    public static string CID_UKEVSESerialController => ResourceManager.GetString("CID_UKEVSESerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to iPAT 2 serial port controller.
    /// </summary>
    public static string CID_iPAT2SerialController => ResourceManager.GetString("CID_iPAT2SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to iPAT 3 serial port controller.
    /// </summary>
    public static string CID_iPAT3SerialController => ResourceManager.GetString("CID_iPAT3SerialController", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to CMP-1015PV.
    /// </summary>
    public static string CMP1015PV => ResourceManager.GetString("CMP1015PV", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to ERP-1.
    /// </summary>
    public static string ERP1 => ResourceManager.GetString("ERP1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-01.
    /// </summary>
    public static string EVSE01 => ResourceManager.GetString("EVSE01", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100.
    /// </summary>
    public static string EVSE100 => ResourceManager.GetString("EVSE100", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 cross control board.
    /// </summary>
    public static string EVSE100CC => ResourceManager.GetString("EVSE100CC", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 charger USB board.
    /// </summary>
    public static string EVSE100CU => ResourceManager.GetString("EVSE100CU", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-100 measurement board.
    /// </summary>
    public static string EVSE100MB => ResourceManager.GetString("EVSE100MB", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to IRM-1.
    /// </summary>
    public static string IRM1 => ResourceManager.GetString("IRM1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKD-2500.
    /// </summary>
    public static string LKD2500 => ResourceManager.GetString("LKD2500", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKN-2500.
    /// </summary>
    public static string LKN2500 => ResourceManager.GetString("LKN2500", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKN-720.
    /// </summary>
    public static string LKN720 => ResourceManager.GetString("LKN720", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LKO-720.
    /// </summary>
    public static string LKO720 => ResourceManager.GetString("LKO720", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LP-1.
    /// </summary>
    public static string LP1 => ResourceManager.GetString("LP1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LP-10B.
    /// </summary>
    public static string LP10B => ResourceManager.GetString("LP10B", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-1.
    /// </summary>
    public static string LXP1 => ResourceManager.GetString("LXP1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-10A.
    /// </summary>
    public static string LXP10A => ResourceManager.GetString("LXP10A", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-10B.
    /// </summary>
    public static string LXP10B => ResourceManager.GetString("LXP10B", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to LXP-2.
    /// </summary>
    public static string LXP2 => ResourceManager.GetString("LXP2", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO EasiPAT 10.
    /// </summary>
    public static string METROEasiPAT10 => ResourceManager.GetString("METROEasiPAT10", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO EasiPAT 2.
    /// </summary>
    public static string METROEasiPAT2 => ResourceManager.GetString("METROEasiPAT2", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to METRO iPAT.
    /// </summary>
    public static string METROiPAT => ResourceManager.GetString("METROiPAT", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-10.
    /// </summary>
    public static string MIC10 => ResourceManager.GetString("MIC10", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-10k1.
    /// </summary>
    public static string MIC10k1 => ResourceManager.GetString("MIC10k1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-15k1.
    /// </summary>
    public static string MIC15k1 => ResourceManager.GetString("MIC15k1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2500.
    /// </summary>
    public static string MIC2500 => ResourceManager.GetString("MIC2500", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2501.
    /// </summary>
    public static string MIC2501 => ResourceManager.GetString("MIC2501", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2505.
    /// </summary>
    public static string MIC2505 => ResourceManager.GetString("MIC2505", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2510.
    /// </summary>
    public static string MIC2510 => ResourceManager.GetString("MIC2510", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2511.
    /// </summary>
    public static string MIC2511 => ResourceManager.GetString("MIC2511", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-2 ObvoLix.
    /// </summary>
    public static string MIC2ObvoLix => ResourceManager.GetString("MIC2ObvoLix", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-30.
    /// </summary>
    public static string MIC30 => ResourceManager.GetString("MIC30", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5.
    /// </summary>
    public static string MIC5 => ResourceManager.GetString("MIC5", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5001.
    /// </summary>
    public static string MIC5001 => ResourceManager.GetString("MIC5001", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5005.
    /// </summary>
    public static string MIC5005 => ResourceManager.GetString("MIC5005", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5010.
    /// </summary>
    public static string MIC5010 => ResourceManager.GetString("MIC5010", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-5050.
    /// </summary>
    public static string MIC5050 => ResourceManager.GetString("MIC5050", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RS.
    /// </summary>
    public static string MICRS => ResourceManager.GetString("MICRS", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RS2.
    /// </summary>
    public static string MICRS2 => ResourceManager.GetString("MICRS2", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RS485.
    /// </summary>
    public static string MICRS485 => ResourceManager.GetString("MICRS485", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MIC-RSx.
    /// </summary>
    public static string MICRSX => ResourceManager.GetString("MICRSX", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-620.
    /// </summary>
    public static string MMR620 => ResourceManager.GetString("MMR620", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-630.
    /// </summary>
    public static string MMR630 => ResourceManager.GetString("MMR630", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-640.
    /// </summary>
    public static string MMR640 => ResourceManager.GetString("MMR640", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-650.
    /// </summary>
    public static string MMR650 => ResourceManager.GetString("MMR650", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-6500.
    /// </summary>
    public static string MMR6500 => ResourceManager.GetString("MMR6500", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MMR-6700.
    /// </summary>
    public static string MMR6700 => ResourceManager.GetString("MMR6700", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MP-10.
    /// </summary>
    public static string MP10 => ResourceManager.GetString("MP10", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-502.
    /// </summary>
    public static string MPI502 => ResourceManager.GetString("MPI502", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-515.
    /// </summary>
    public static string MPI515 => ResourceManager.GetString("MPI515", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-516.
    /// </summary>
    public static string MPI516 => ResourceManager.GetString("MPI516", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51x.
    /// </summary>
    public static string MPI51X => ResourceManager.GetString("MPI51X", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51X charger USB board.
    /// </summary>
    public static string MPI51XCU => ResourceManager.GetString("MPI51XCU", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-51X measurement board.
    /// </summary>
    public static string MPI51XMB => ResourceManager.GetString("MPI51XMB", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-520.
    /// </summary>
    public static string MPI520 => ResourceManager.GetString("MPI520", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-525.
    /// </summary>
    public static string MPI525 => ResourceManager.GetString("MPI525", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-530.
    /// </summary>
    public static string MPI530 => ResourceManager.GetString("MPI530", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-535.
    /// </summary>
    public static string MPI535 => ResourceManager.GetString("MPI535", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-536.
    /// </summary>
    public static string MPI536 => ResourceManager.GetString("MPI536", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MPI-540.
    /// </summary>
    public static string MPI540 => ResourceManager.GetString("MPI540", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRP-201.
    /// </summary>
    public static string MRP201 => ResourceManager.GetString("MRP201", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-10.
    /// </summary>
    public static string MRU10 => ResourceManager.GetString("MRU10", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-10x.
    /// </summary>
    public static string MRU10x => ResourceManager.GetString("MRU10x", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-11.
    /// </summary>
    public static string MRU11 => ResourceManager.GetString("MRU11", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-12.
    /// </summary>
    public static string MRU12 => ResourceManager.GetString("MRU12", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-120.
    /// </summary>
    public static string MRU120 => ResourceManager.GetString("MRU120", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-20.
    /// </summary>
    public static string MRU20 => ResourceManager.GetString("MRU20", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-200.
    /// </summary>
    public static string MRU200 => ResourceManager.GetString("MRU200", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-21.
    /// </summary>
    public static string MRU21 => ResourceManager.GetString("MRU21", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MRU-30.
    /// </summary>
    public static string MRU30 => ResourceManager.GetString("MRU30", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-20E.
    /// </summary>
    public static string MZC20E => ResourceManager.GetString("MZC20E", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-304.
    /// </summary>
    public static string MZC304 => ResourceManager.GetString("MZC304", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-305.
    /// </summary>
    public static string MZC305 => ResourceManager.GetString("MZC305", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-306.
    /// </summary>
    public static string MZC306 => ResourceManager.GetString("MZC306", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-310S.
    /// </summary>
    public static string MZC310S => ResourceManager.GetString("MZC310S", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-320S.
    /// </summary>
    public static string MZC320S => ResourceManager.GetString("MZC320S", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-330S.
    /// </summary>
    public static string MZC330S => ResourceManager.GetString("MZC330S", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to MZC-340-PV.
    /// </summary>
    public static string MZC340PV => ResourceManager.GetString("MZC340PV", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to M_UpgradeInstruction.
    /// </summary>
    public static string M_UpgradeInstruction => ResourceManager.GetString("M_UpgradeInstruction", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-1.
    /// </summary>
    public static string PAT1 => ResourceManager.GetString("PAT1", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-10.
    /// </summary>
    public static string PAT10 => ResourceManager.GetString("PAT10", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-2.
    /// </summary>
    public static string PAT2 => ResourceManager.GetString("PAT2", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-2E.
    /// </summary>
    public static string PAT2E => ResourceManager.GetString("PAT2E", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-80.
    /// </summary>
    public static string PAT80 => ResourceManager.GetString("PAT80", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-800.
    /// </summary>
    public static string PAT800 => ResourceManager.GetString("PAT800", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-805.
    /// </summary>
    public static string PAT805 => ResourceManager.GetString("PAT805", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-806.
    /// </summary>
    public static string PAT806 => ResourceManager.GetString("PAT806", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-810.
    /// </summary>
    public static string PAT810 => ResourceManager.GetString("PAT810", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-815.
    /// </summary>
    public static string PAT815 => ResourceManager.GetString("PAT815", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-820.
    /// </summary>
    public static string PAT820 => ResourceManager.GetString("PAT820", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-85.
    /// </summary>
    public static string PAT85 => ResourceManager.GetString("PAT85", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-86.
    /// </summary>
    public static string PAT86 => ResourceManager.GetString("PAT86", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-90.
    /// </summary>
    public static string PAT90 => ResourceManager.GetString("PAT90", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95.
    /// </summary>
    public static string PAT95 => ResourceManager.GetString("PAT95", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95R.
    /// </summary>
    public static string PAT95R => ResourceManager.GetString("PAT95R", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-95R charger USB board.
    /// </summary>
    public static string PAT95RCU => ResourceManager.GetString("PAT95RCU", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-96.
    /// </summary>
    public static string PAT96 => ResourceManager.GetString("PAT96", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98.
    /// </summary>
    public static string PAT98 => ResourceManager.GetString("PAT98", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 cross control board.
    /// </summary>
    public static string PAT98CC => ResourceManager.GetString("PAT98CC", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 charger USB board.
    /// </summary>
    public static string PAT98CU => ResourceManager.GetString("PAT98CU", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 flash test board.
    /// </summary>
    public static string PAT98FT => ResourceManager.GetString("PAT98FT", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-98 MPI.
    /// </summary>
    public static string PAT98MPI => ResourceManager.GetString("PAT98MPI", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PAT-9x MPI.
    /// </summary>
    public static string PAT9XMPI => ResourceManager.GetString("PAT9XMPI", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-700.
    /// </summary>
    public static string PQM700 => ResourceManager.GetString("PQM700", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-701.
    /// </summary>
    public static string PQM701 => ResourceManager.GetString("PQM701", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-707.
    /// </summary>
    public static string PQM707 => ResourceManager.GetString("PQM707", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PQM-750.
    /// </summary>
    public static string PQM750 => ResourceManager.GetString("PQM750", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1020.
    /// </summary>
    public static string PVM1020 => ResourceManager.GetString("PVM1020", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1021.
    /// </summary>
    public static string PVM1021 => ResourceManager.GetString("PVM1021", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to PVM-1530.
    /// </summary>
    public static string PVM1530 => ResourceManager.GetString("PVM1530", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to EVSE-01 UK.
    /// </summary>
    public static string UKEVSE => ResourceManager.GetString("UKEVSE", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to iPAT 2.
    /// </summary>
    public static string iPAT2 => ResourceManager.GetString("iPAT2", resourceCulture)!;

    /// <summary>
    ///     Looks up a localized string similar to iPAT 3.
    /// </summary>
    public static string iPAT3 => ResourceManager.GetString("iPAT3", resourceCulture)!;
}
