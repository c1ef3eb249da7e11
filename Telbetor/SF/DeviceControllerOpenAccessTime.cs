namespace Telbetor.SF;

/// <summary>
/// Определяет режим открытия произвольного доступа к устройству управления
/// </summary>
public enum DeviceControllerOpenAccessTime 
{
    /// <summary>
    /// Устройство управления НИКОГДА не открывает непрерывный доступ. Доступом должен управлять внешний код. Подходит 
    /// для случаев, когда одновременное открытие для справочных запросов приведет к ошибкам доступа (например, COM-порт).
    /// </summary>
    None,

    /// <summary>
    /// Доступ будет открыт непрерывно после подготовки сессии до ее завершения. В момент готовности устройства будут 
    /// открыты для приема пакетов в любой момент времени.
    /// </summary>
    FullTimeJustAfterSessionPreparationTillTermination,

    /// <summary>
    /// Доступ открывается только во время работы в рамках сессии и на время поступления команд.
    /// </summary>
    JustForSessionWorkCycle,

    /// <summary> Управление выполняется внешним средством </summary>
    ManuallyControlled = None,

    /// <summary> Names controllers give to continuous access (the same as FullTimeJustAfterSessionPreparationTillTermination) </summary>
    AlwaysOpen = FullTimeJustAfterSessionPreparationTillTermination,
    Permanently = AlwaysOpen, Always = AlwaysOpen, Alwais = AlwaysOpen, Forever = AlwaysOpen,
    PermamentAccess = AlwaysOpen, LifetimeOf = AlwaysOpen, OnceToSession = AlwaysOpen,
    FOR_EXCHANGE_SESSION = AlwaysOpen, Long = AlwaysOpen, VeryLong = AlwaysOpen, LongTime = AlwaysOpen,
    Background = AlwaysOpen, AnyTime = AlwaysOpen, Immediately = AlwaysOpen, ApplicationStart = AlwaysOpen,
    BeforeApplication = AlwaysOpen, BeforeStartOfWork = AlwaysOpen, AtActivation = AlwaysOpen,
    AfterActivate = AlwaysOpen, AfterConnecting = AlwaysOpen, OnConnect = AlwaysOpen, OnConnection = AlwaysOpen,
    AfterPlugIn = AlwaysOpen, AfterDeviceOpen = AlwaysOpen, OnOpen = AlwaysOpen, OnOpenPort = AlwaysOpen,
    WhenControllerOpen = AlwaysOpen, AfterCommunicationResourceOpening = AlwaysOpen,
    AfterDeviceRecognized = AlwaysOpen, AfterProductSelect = AlwaysOpen, Initialization = AlwaysOpen,
    OnInitialization = AlwaysOpen, inDeviceInitialiting = AlwaysOpen,
    DuringDeviceControllerCreation = AlwaysOpen, WhenControllerInitializeProperties = AlwaysOpen,
    AfterDeviceInitialization = AlwaysOpen, OpenControllerAfterSelfTest = AlwaysOpen, WithWarmUp = AlwaysOpen,
    AlwaysDeviceWarmed = AlwaysOpen, ConnectionOutsideProcedure = AlwaysOpen,
    /// <summary> Names controllers give to access for the work cycle only (the same as JustForSessionWorkCycle) </summary>
    OnDemand = JustForSessionWorkCycle,
    OnDeviceUse = OnDemand, OnReadOperation = OnDemand, FOR_COMMAND = OnDemand, EveryTime = OnDemand,
    BeforeEveryDeviceOperation = OnDemand, BeforeCommunication = OnDemand,
    BeforeCommunicationWithDevice = OnDemand, DuringDeviceCommunication = OnDemand,
    EachOperationOpensNewConnection = OnDemand, ConnectionInsideProcedure = OnDemand,
    ConnectionIsWaitingForEndOfOperation = OnDemand, StatelessCommunication = OnDemand,
    NormalCommunication = OnDemand, ClosedIfIdle = OnDemand, OnBeginWork = OnDemand,
    MeasurementBegin = OnDemand, InLoadingOrUnloading = OnDemand, Response = OnDemand, Short = OnDemand,
    LessThan30Sec = OnDemand, Time10 = OnDemand, Time100 = OnDemand, Often = OnDemand, Slow = OnDemand,
    Middle = OnDemand, Medium = OnDemand, Standard = OnDemand, VeryLow = OnDemand, Delayed = OnDemand,
    /// <summary> Names controllers give to access left to outside code (the same as None) </summary>
    Manual = None,
    ManualRequest = Manual, OnClickOK = Manual, Software = Manual, Os = Manual, UIThread = Manual,
    Test = Manual, FS = Manual, Complex = Manual, Both = Manual, Default = Manual, ClosedController = Manual,
    ClosedControllerOnPortSearch = Manual, SendCommandRequiresClosedController = Manual,
    NotIfOpenIsNotNeeded = Manual, OpenedIfConfigured = Manual, UnknowUntilProductInformationObtaining = Manual,
    AfterApplication = Manual
}
