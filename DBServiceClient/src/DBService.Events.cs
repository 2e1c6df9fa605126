/*
 * Declares completion events on a SOAP-over-HTTP client proxy, one for each service operation,
 * covering table repair and optimization, resource storage and sync to cache servers, and player
 * lookup, update, registration and state. The class is partial, so these events join the class's
 * other members at compile time, and nothing in this part raises them. Each event is field-like,
 * so its backing delegate stays null until a handler is attached with +=.
 */
namespace DBServiceClient.DBClient
{
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    public partial class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        /// <summary>
        /// Repair has two forms, a single table here and all tables on the next event, and each
        /// form has its own event and handler type.
        /// </summary>
        public event RepairTableCompletedEventHandler RepairTableCompleted;

        public event RepairAllTableCompletedEventHandler RepairAllTableCompleted;

        public event OptimizeTableCompletedEventHandler OptimizeTableCompleted;

        public event FindAllCacheServerCompletedEventHandler FindAllCacheServerCompleted;

        public event SaveResourceCompletedEventHandler SaveResourceCompleted;

        public event DeleteResourceCompletedEventHandler DeleteResourceCompleted;

        public event GetResouceIDCompletedEventHandler GetResouceIDCompleted;

        public event GetResouceCompletedEventHandler GetResouceCompleted;

        public event SycResouceToCacheServerCompletedEventHandler SycResouceToCacheServerCompleted;

        public event GetSycStatusCompletedEventHandler GetSycStatusCompleted;

        public event FindPlayerByDeviceIdCompletedEventHandler FindPlayerByDeviceIdCompleted;

        public event GetAllPlayersCompletedEventHandler GetAllPlayersCompleted;

        public event GetAllPlayerMacsCompletedEventHandler GetAllPlayerMacsCompleted;

        public event GetAllDidNamesCompletedEventHandler GetAllDidNamesCompleted;

        public event UpdateInfoCompletedEventHandler UpdateInfoCompleted;

        public event UpdateSelfIPCompletedEventHandler UpdateSelfIPCompleted;

        public event UpdateIPCompletedEventHandler UpdateIPCompleted;

        public event UpdateLastOnlineTimeCompletedEventHandler UpdateLastOnlineTimeCompleted;

        public event UpdateNameCompletedEventHandler UpdateNameCompleted;

        public event UpdateSchedulingNameCompletedEventHandler UpdateSchedulingNameCompleted;

        public event UpdateSwitchTimeCompletedEventHandler UpdateSwitchTimeCompleted;

        public event UpdateAttributeCompletedEventHandler UpdateAttributeCompleted;

        /// <summary>
        /// UpdateAttribute and UpdateAttributes are separate events, so a handler attached to one
        /// does not receive completions of the other.
        /// </summary>
        public event UpdateAttributesCompletedEventHandler UpdateAttributesCompleted;

        public event RegisterCompletedEventHandler RegisterCompleted;

        public event SetStateCompletedEventHandler SetStateCompleted;

        public event SetPlayerStateCompletedEventHandler SetPlayerStateCompleted;

        public event ResetPlayerStatusCompletedEventHandler ResetPlayerStatusCompleted;

        /// <summary>
        /// ExportStateCompleted closes the list, and like every event above it uses a delegate type
        /// whose name matches the event plus EventHandler.
        /// </summary>
        public event ExportStateCompletedEventHandler ExportStateCompleted;
    }

}
