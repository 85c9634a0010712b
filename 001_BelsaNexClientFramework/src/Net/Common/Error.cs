/*
 * Assigns a fixed integer code to every failure the network layer can report, in numeric bands:
 * HTTP status values, client and game-rule errors from 10001, march errors from 10101, player and
 * server codes near 10100, local client errors from 20001, a network error at 80001, and server
 * errors from 90001. Every member has an explicit value, so a received code can be cast straight
 * to this enum. A cast of a number with no member, such as 10004, still succeeds but yields an
 * unnamed value, so switches over it need a default branch.
 */
namespace BelsaNex.ClientFramework.Net.Common
{
    public enum Error
    {
        /// <summary>
        /// Zero is default(Error), so an unset field of this type reads as no error.
        /// </summary>
        None = 0,

        // HTTP errors

        HttpError_BadRequest = 400,
        /// <summary>
        /// Like BadRequest, these values equal the HTTP status codes they are named after, so a
        /// response status maps by a plain cast; statuses such as 402 or 502 have no member.
        /// </summary>
        HttpError_Unauthorized = 401,
        HttpError_Forbidden = 403,
        HttpError_PageNotFound = 404,
        HttpError_InternalServerError = 500,
        HttpError_ServiceUnavailable = 503,
        HttpError_GatewayTimeout = 504,

        // Client Network Errors (10001+)

        FatalSyncError = 10001,
        RetryRequest = 10002,
        InvalidRequest = 10003,
        /// <summary>
        /// No member holds 10004; the client band steps from 10003 straight to 10005.
        /// </summary>
        SecurityLimit = 10005,
        ReLoginRequired = 10006,
        HwidKeyNotActive = 10007,
        AllianceTagTaken = 10008,
        AllianceNameTaken = 10009,
        AllianceAlreadyInvited = 10010,
        AllianceInviteExpired = 10011,
        AllianceClosed = 10012,
        PlayerNameTaken = 10013,
        AllianceFull = 10014,
        WaitingOnCron = 10015,
        ReceiptEmpty = 10016,
        ConnectCodeNotFound = 10017,
        SwearFilterFailure = 10018,
        RichTextDetected = 10019,
        CallHistoryLost = 10020,
        UniqueIdClaimed = 10021,
        SaleNotFound = 10022,
        SaleExpired = 10023,
        SalePurchased = 10024,
        RallyLimitReached = 10025,
        GooglePlayNotFound = 10026,
        InvalidEmailAddress = 10027,
        ControlFailure = 10028,
        TargetHasRally = 10029,
        LookupNotFound = 10030,
        FacebookSessionExpired = 10031,
        /// <summary>
        /// Numbering jumps here from 10031 to 10051, leaving 10032 to 10050 without a member.
        /// </summary>
        Sync = 10051,
        InvalidReceipt = 10052,
        IosCheckFailure = 10053,
        ItemNotFound = 10054,

        // March Errors (10101+)

        MarchComposition = 10101,
        BlockedTile = 10102,
        MarchDestination = 10103,
        TargetShielded = 10104,
        TargetAntiScout = 10105,
        TargetIsSelf = 10106,
        TargetNotSelf = 10107,
        TargetIsAlly = 10108,
        TargetNotAlly = 10109,
        TargetNoUnits = 10110,
        TargetNoCurrencies = 10111,
        TargetNoHeroes = 10112,
        LocationMismatch = 10113,
        OutpostCapacity = 10114,
        ItemMissing = 10115,
        AdjacentBlocked = 10116,
        StationOverflow = 10117,
        NoAssistUnits = 10118,
        StationLimit = 10119,
        NoPrisonStructure = 10120,
        TargetBroken = 10121,
        MarchInteracting = 10122,
        EnemyTerritory = 10123,
        NoSupply = 10124,
        LocationBlocked = 10125,
        CityBlocked = 10126,
        MarchBlocked = 10127,
        CarrierRequired = 10128,
        AllianceRequired = 10129,
        LocationSecured = 10130,
        NoRallyInProgress = 10131,
        RallyMinimum = 10132,
        RallyCapacity = 10133,
        UnitsAlreadySent = 10134,
        TargetNotHuntable = 10135,
        InsufficientEnergy = 10136,
        InsufficientChainAttacks = 10137,
        MonsterLevelTooHigh = 10138,
        CarrierDead = 10139,
        CarrierUnavailable = 10140,
        CarrierInsufficient = 10141,
        LocationLockedToAlliance = 10142,
        InsideNoMansZone = 10143,
        LocationRequiresAlliance = 10144,

        // Player Related Errors

        PlayerChatMuted = 10095,
        /// <summary>
        /// These player codes, 10095 to 10098, fall numerically below the march band even though
        /// they are declared after it; declaration order has no effect on the values.
        /// </summary>
        PlayerMaintenance = 10096,
        PlayerError = 10097,
        Suspended = 10098,

        // Server Related Errors
        Maintenance = 10099,
        /// <summary>
        /// At 10902 this lies outside every other listed band, well above the march codes.
        /// </summary>
        ShutdownInProgress = 10902,

        // Local Client Errors (20000+)

        ClientVersionMismatch = 20001,
        /// <summary>
        /// Local client codes run from 20001 to 20006 with no gaps.
        /// </summary>
        ClientUnableToConnect = 20002,
        ClientSteamNotConnected = 20003,
        ClientConnectionTimeout = 20004,
        ClientUnableToLoadLanguage = 20005,
        BadServerVersionResponse = 20006,

        // Network Errors (80000+)

        /// <summary>
        /// Client perceived a networking error
        /// </summary>
        NetworkError = 80001,

        // Server Errors (90000+)

        /// <summary>
        /// This error was caused by a PHP fatal error
        /// </summary>
        PhpFatalError = 90001,

        /// <summary>
        /// Custom generic internal server error
        /// </summary>
        InternalServerError = 90002,

        /// <summary>
        /// A realm could not be allocated for the player.
        /// </summary>
        NoRealmAvailable = 90003,

        /// <summary>
        /// Specific server error when the player did not disconnect the last time they were online.
        /// </summary>
        PlayerStuckOnline = 90004,

        //When DB error
        DatabaseError = 90005
    }
}
