using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace DBServiceClient.DBClient {
    public partial class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event GetDownloadInfoByDeviceIdCompletedEventHandler GetDownloadInfoByDeviceIdCompleted {
            // The add and remove accessors must name the same member. If remove pointed elsewhere,
            // unsubscribing would leave the handler attached to this event.
            add { aq += value; }
            remove { aq -= value; }
        }
        /// <remarks/>
        public event GetScreenStateByDeviceIdCompletedEventHandler GetScreenStateByDeviceIdCompleted {
            add { ar += value; }
            remove { ar -= value; }
        }
        /// <remarks/>
        public event GetDeviceTimeByDeviceIdCompletedEventHandler GetDeviceTimeByDeviceIdCompleted {
            // The member here is at, not as, because as is a reserved word in C# and could only be
            // written as @as.
            add { at += value; }
            remove { at -= value; }
        }
        /// <remarks/>
        public event GetLogListByDeviceIdCompletedEventHandler GetLogListByDeviceIdCompleted {
            add { au += value; }
            remove { au -= value; }
        }
        /// <remarks/>
        public event GetDebugsByDeviceIdCompletedEventHandler GetDebugsByDeviceIdCompleted {
            add { av += value; }
            remove { av -= value; }
        }
        /// <remarks/>
        public event ClearDebugAndErrorLogsCompletedEventHandler ClearDebugAndErrorLogsCompleted {
            add { aw += value; }
            remove { aw -= value; }
        }
        /// <remarks/>
        public event DebugByDeviceIdCompletedEventHandler DebugByDeviceIdCompleted {
            add { ax += value; }
            remove { ax -= value; }
        }
        /// <remarks/>
        public event UpdatePasswordByDeviceIdCompletedEventHandler UpdatePasswordByDeviceIdCompleted {
            add { ay += value; }
            remove { ay -= value; }
        }
        /// <remarks/>
        public event SetScreenStateByDeviceIdCompletedEventHandler SetScreenStateByDeviceIdCompleted {
            add { az += value; }
            remove { az -= value; }
        }
        /// <remarks/>
        public event UpdateOnlinePlayersStateCompletedEventHandler UpdateOnlinePlayersStateCompleted {
            add { ba += value; }
            remove { ba -= value; }
        }
        /// <remarks/>
        public event queue_SendCompletedEventHandler queue_SendCompleted {
            // queue_Send and queue_Send2 keep handlers in separate members, bb and bc. Subscribing
            // to one of these events leaves the other unchanged.
            add { bb += value; }
            remove { bb -= value; }
        }
        /// <remarks/>
        public event queue_Send2CompletedEventHandler queue_Send2Completed {
            add { bc += value; }
            remove { bc -= value; }
        }
        /// <remarks/>
        public event queue_SendMessageCompletedEventHandler queue_SendMessageCompleted {
            add { bd += value; }
            remove { bd -= value; }
        }
        /// <remarks/>
        public event queue_DeleteNoMessageCompletedEventHandler queue_DeleteNoMessageCompleted {
            // queue_DeleteNoMessage and queue_DeleteNoMessage2 likewise use separate members, be
            // and bf. A handler must be added to each event it should follow.
            add { be += value; }
            remove { be -= value; }
        }
        /// <remarks/>
        public event queue_DeleteNoMessage2CompletedEventHandler queue_DeleteNoMessage2Completed {
            add { bf += value; }
            remove { bf -= value; }
        }
        /// <remarks/>
        public event FindSendsByDeviceIdCompletedEventHandler FindSendsByDeviceIdCompleted {
            add { bg += value; }
            remove { bg -= value; }
        }
        /// <remarks/>
        public event UpdateSendStateCompletedEventHandler UpdateSendStateCompleted {
            add { bh += value; }
            remove { bh -= value; }
        }
        /// <remarks/>
        public event LEDSendCompletedEventHandler LEDSendCompleted {
            add { bi += value; }
            remove { bi -= value; }
        }
        /// <remarks/>
        public event GetPlayersOnlineInfoCompletedEventHandler GetPlayersOnlineInfoCompleted {
            add { bj += value; }
            remove { bj -= value; }
        }
        /// <remarks/>
        public event SaveBankCollectCompletedEventHandler SaveBankCollectCompleted {
            // SaveBankCollect and SaveBankCollect_Mode add to different members, bk and bl.
            // Attaching to one does not attach to the other.
            add { bk += value; }
            remove { bk -= value; }
        }
        /// <remarks/>
        public event SaveBankCollect_ModeCompletedEventHandler SaveBankCollect_ModeCompleted {
            add { bl += value; }
            remove { bl -= value; }
        }
        /// <remarks/>
        public event GetBankCollectCompletedEventHandler GetBankCollectCompleted {
            add { bm += value; }
            remove { bm -= value; }
        }
        /// <remarks/>
        public event LoadAllCompletedEventHandler LoadAllCompleted {
            add { bn += value; }
            remove { bn -= value; }
        }
        /// <remarks/>
        public event UpdateRssValueCompletedEventHandler UpdateRssValueCompleted {
            // UpdateRssValue and UpdateRssValueList are separate events with separate members, bo
            // and bp. Handlers for single and list updates are subscribed independently.
            add { bo += value; }
            remove { bo -= value; }
        }
        /// <remarks/>
        public event UpdateRssValueListCompletedEventHandler UpdateRssValueListCompleted {
            add { bp += value; }
            remove { bp -= value; }
        }
        /// <remarks/>
        public event FindAreaListCompletedEventHandler FindAreaListCompleted {
            add { bq += value; }
            remove { bq -= value; }
        }
        /// <remarks/>
        public event SaveWeatherCompletedEventHandler SaveWeatherCompleted {
            add { br += value; }
            remove { br -= value; }
        }
    }
}
