/*
 * Declares the enumerations for the disconnect, dial-up connect, DDE and map-drive actions. One is
 * an option list whose EnumMarkup entries point at the common resource class; the other three are
 * sets of explicit error codes.
 */
namespace BelveNex.Plugins.Network
{
    /// <summary>
    /// Enumeration used for disconnection action
    /// </summary>
    public enum DisconnectType
    {
        /// <summary>
        /// DiscAll is 0, so an unset DisconnectType carries the "disconnect_phone_book" Parameter.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Common.R), Parameter = "disconnect_phone_book")]
        DiscAll,
        [EnumMarkup(ResourceClass = typeof(BelveNex.Resources.Plugins.Common.R), Parameter = "disconnect_one")]
        DiscOne
    }

    /// <summary>
    /// Error codes used by the Connect To Network(Dial-up) action
    /// </summary>
    public enum ConNetErrors
    {
        /// <summary>
        /// Code 18999 is shared with DDEErrors.DDENotSupported and
        /// MapDriveErrors.ActionNotSupported. The other codes fill 27150 to 27167, except
        /// DisconnectErrorNoExist (27617), NoModem (27232) and IsAlreadyConnected (997), which fall
        /// outside that run.
        /// </summary>
        ConNetNotSupported = 18999,
        RASNotInitialized = 27163,
        LineBusy = 27150,
        NoConnection = 27151,
        VoiceAnswer = 27152,
        NoAnswer = 27153,
        NoCarrier = 27154,
        NoDialTone = 27155,
        AuthenticationFailure = 27156,
        AccountExpired = 27157,
        BadPhoneNumber = 27158,
        ConnectionEntry = 27159,
        PhonebookNotOpen = 27160,
        PhonebookNotLoaded = 27161,
        CorruptPhoneBook = 27162,       
        NetworkDisconnected = 27164,
        ConnectionTimeOut = 27165,
        DisconnectErrorNoExist = 27617,
        NoModem = 27232,
        Unexpected = 27166,
        IsAlreadyConnected = 997,
        NullValue = 27167,
    }

    /// <summary>
    /// Error codes used by the Dynamic Data Exchange action
    /// </summary>
    public enum DDEErrors
    {
        CanNotConnectApp = 30500,
        DDENotSupported = 18999,
        ExecuteCommand = 30501,
        PokeData = 30502,
        RequestData = 30503,
        NullValue = 30504,

    }

    /// <summary>
    /// Error codes used by the Map Network Drive action
    /// </summary>
    public enum MapDriveErrors
    {
        /// <summary>
        /// The codes cover 27059 to 27072 with no gaps, although they are listed out of order.
        /// </summary>
        ActionNotSupported = 18999,
        CouldNotConnectNetDrive = 27066,
        AssignedDrive = 27059,
        DeviceNetworkMissMatch = 27060,
        InvalidLocalDevice = 27061,
        InvalidNetworkDevice =27062,
        NetworkBusy = 27063,
        InvalidPassword = 27064,
        NoNetwork = 27065,
        NetworkDriveNotConnected = 27067,
        NullValue = 27068,
        LogonFailure = 27072,
        DoesNotExist = 27069,
        DisconnectFailure = 27070,
        ConnectionFailure = 27071, 
    }

}
