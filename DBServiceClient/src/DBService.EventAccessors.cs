/*
 * Declares completion events of the DBService SOAP client for device, queue, send, bank-collect,
 * RSS, area and weather calls. Each event has explicit add and remove accessors that forward to a
 * ...Handlers member of the same delegate type. That member is the only store of the event's
 * subscribers, so each event's list is independent of every other. These accessors change the
 * member with plain += and -= as one read, combine and write step, while the events in
 * DBService.InterlockedEventAccessors.cs use a compare-exchange loop instead.
 */
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace DBServiceClient.DBClient {
    public partial class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public event GetDownloadInfoByDeviceIdCompletedEventHandler GetDownloadInfoByDeviceIdCompleted {
            // The add and remove accessors must name the same member. If remove pointed elsewhere,
            // unsubscribing would leave the handler attached to this event.
            add { GetDownloadInfoByDeviceIdCompletedHandlers += value; }
            // -= removes the last occurrence of value's invocation list. If value is null or was
            // never added, the member keeps its list. After adding h twice, one removal still
            // leaves h subscribed once.
            remove { GetDownloadInfoByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetScreenStateByDeviceIdCompletedEventHandler GetScreenStateByDeviceIdCompleted {
            // += appends value to the end of the list, so handlers keep the order they subscribed
            // in. Adding the same handler twice puts it in the list twice.
            add { GetScreenStateByDeviceIdCompletedHandlers += value; }
            remove { GetScreenStateByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetDeviceTimeByDeviceIdCompletedEventHandler GetDeviceTimeByDeviceIdCompleted {
            // When the member is null, += stores value itself. When value is null, the member is
            // left as it was.
            add { GetDeviceTimeByDeviceIdCompletedHandlers += value; }
            remove { GetDeviceTimeByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetLogListByDeviceIdCompletedEventHandler GetLogListByDeviceIdCompleted {
            add { GetLogListByDeviceIdCompletedHandlers += value; }
            // Removing the last remaining handler leaves the member null rather than an empty
            // delegate.
            remove { GetLogListByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetDebugsByDeviceIdCompletedEventHandler GetDebugsByDeviceIdCompleted {
            add { GetDebugsByDeviceIdCompletedHandlers += value; }
            // -= matches by delegate equality, meaning target and method. A second delegate
            // created for the same instance method therefore removes the first one's entry.
            remove { GetDebugsByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event ClearDebugAndErrorLogsCompletedEventHandler ClearDebugAndErrorLogsCompleted {
            add { ClearDebugAndErrorLogsCompletedHandlers += value; }
            remove { ClearDebugAndErrorLogsCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event DebugByDeviceIdCompletedEventHandler DebugByDeviceIdCompleted {
            // A multicast value is appended as a whole, in its own order: [A] plus [B,C] gives
            // [A,B,C].
            add { DebugByDeviceIdCompletedHandlers += value; }
            remove { DebugByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event UpdatePasswordByDeviceIdCompletedEventHandler UpdatePasswordByDeviceIdCompleted {
            add { UpdatePasswordByDeviceIdCompletedHandlers += value; }
            remove { UpdatePasswordByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event SetScreenStateByDeviceIdCompletedEventHandler SetScreenStateByDeviceIdCompleted {
            add { SetScreenStateByDeviceIdCompletedHandlers += value; }
            // A multicast value is removed only when its whole invocation list appears as a
            // contiguous run. With [A,B,C], removing [B,C] leaves [A], but removing [A,C] changes
            // nothing.
            remove { SetScreenStateByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event UpdateOnlinePlayersStateCompletedEventHandler UpdateOnlinePlayersStateCompleted {
            add { UpdateOnlinePlayersStateCompletedHandlers += value; }
            remove { UpdateOnlinePlayersStateCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event queue_SendCompletedEventHandler queue_SendCompleted {
            // queue_Send and queue_Send2 keep handlers in separate members. Subscribing
            // to one of these events leaves the other unchanged.
            add { queue_SendCompletedHandlers += value; }
            // Removing a handler from queue_SendCompleted leaves queue_Send2Completed as it was,
            // even if the same handler was added to both.
            remove { queue_SendCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event queue_Send2CompletedEventHandler queue_Send2Completed {
            add { queue_Send2CompletedHandlers += value; }
            remove { queue_Send2CompletedHandlers -= value; }
        }
        /// <remarks/>
        public event queue_SendMessageCompletedEventHandler queue_SendMessageCompleted {
            add { queue_SendMessageCompletedHandlers += value; }
            remove { queue_SendMessageCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event queue_DeleteNoMessageCompletedEventHandler queue_DeleteNoMessageCompleted {
            // queue_DeleteNoMessage and queue_DeleteNoMessage2 likewise use separate members. A
            // handler must be added to each event it should follow.
            add { queue_DeleteNoMessageCompletedHandlers += value; }
            remove { queue_DeleteNoMessageCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event queue_DeleteNoMessage2CompletedEventHandler queue_DeleteNoMessage2Completed {
            add { queue_DeleteNoMessage2CompletedHandlers += value; }
            // queue_DeleteNoMessage2Completed handlers are removed only from their own member, and
            // queue_DeleteNoMessageCompleted keeps any copy of the same handler.
            remove { queue_DeleteNoMessage2CompletedHandlers -= value; }
        }
        /// <remarks/>
        public event FindSendsByDeviceIdCompletedEventHandler FindSendsByDeviceIdCompleted {
            add { FindSendsByDeviceIdCompletedHandlers += value; }
            remove { FindSendsByDeviceIdCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event UpdateSendStateCompletedEventHandler UpdateSendStateCompleted {
            add { UpdateSendStateCompletedHandlers += value; }
            remove { UpdateSendStateCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event LEDSendCompletedEventHandler LEDSendCompleted {
            // Each accessor reads the member and assigns a new delegate in separate steps, with no
            // lock or interlocked exchange around them.
            add { LEDSendCompletedHandlers += value; }
            remove { LEDSendCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetPlayersOnlineInfoCompletedEventHandler GetPlayersOnlineInfoCompleted {
            add { GetPlayersOnlineInfoCompletedHandlers += value; }
            // GetPlayersOnlineInfoCompleted and UpdateOnlinePlayersStateCompleted are separate
            // events, so a handler on one is not in the other's list.
            remove { GetPlayersOnlineInfoCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event SaveBankCollectCompletedEventHandler SaveBankCollectCompleted {
            // SaveBankCollect and SaveBankCollect_Mode add to different members.
            // Attaching to one does not attach to the other.
            add { SaveBankCollectCompletedHandlers += value; }
            remove { SaveBankCollectCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event SaveBankCollect_ModeCompletedEventHandler SaveBankCollect_ModeCompleted {
            add { SaveBankCollect_ModeCompletedHandlers += value; }
            // Taking a handler off SaveBankCollect_ModeCompleted does not affect
            // SaveBankCollectCompleted.
            remove { SaveBankCollect_ModeCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event GetBankCollectCompletedEventHandler GetBankCollectCompleted {
            add { GetBankCollectCompletedHandlers += value; }
            remove { GetBankCollectCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event LoadAllCompletedEventHandler LoadAllCompleted {
            add { LoadAllCompletedHandlers += value; }
            remove { LoadAllCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event UpdateRssValueCompletedEventHandler UpdateRssValueCompleted {
            // UpdateRssValue and UpdateRssValueList are separate events with separate members.
            // Handlers for single and list updates are subscribed independently.
            add { UpdateRssValueCompletedHandlers += value; }
            remove { UpdateRssValueCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event UpdateRssValueListCompletedEventHandler UpdateRssValueListCompleted {
            add { UpdateRssValueListCompletedHandlers += value; }
            // Removing from UpdateRssValueListCompleted leaves any handler on
            // UpdateRssValueCompleted in place.
            remove { UpdateRssValueListCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event FindAreaListCompletedEventHandler FindAreaListCompleted {
            add { FindAreaListCompletedHandlers += value; }
            remove { FindAreaListCompletedHandlers -= value; }
        }
        /// <remarks/>
        public event SaveWeatherCompletedEventHandler SaveWeatherCompleted {
            add { SaveWeatherCompletedHandlers += value; }
            // Handlers on SaveWeatherCompleted live only in this member, and
            // SaveWeatherListCompleted in DBService.InterlockedEventAccessors.cs keeps a separate
            // one.
            remove { SaveWeatherCompletedHandlers -= value; }
        }
    }
}
