/*
 * Turns each DBService SOAP operation into a blocking method plus an event-based asynchronous
 * pair. The blocking method hands its arguments, in parameter order, to Invoke under its own name
 * and casts the first reply element to the declared type; for void methods it ignores the reply.
 * The Async overloads pass the same array to InvokeAsync with a SendOrPostCallback that is built
 * once per operation and kept in a field. That callback later wraps the InvokeCompletedEventArgs
 * in the operation's completed arguments. Operations up to ExportState raise their Completed
 * events; those from GetDownloadInfoByDeviceId on invoke the private CompletedHandlers fields
 * declared first, and IsLocalFileSystemWebService separately checks a URL string.
 */
namespace DBServiceClient.DBClient {
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    
    // The operations of the events and callback fields of DBService.cs, DBService.Events.cs,
    // DBService.EventAccessors.cs and DBService.InterlockedEventAccessors.cs, in the form the class is
    // generated in. Parameters and results follow the EventArgs of Reference.cs, its models and
    // the RendaDex.Media.DBDAO method of the same name. The SOAP action and namespaces are those of the class's
    // WebServiceBinding.
    public partial class DBService {
        /// <summary>
        /// Delegate lists for the operations from GetDownloadInfoByDeviceId onward. Each is read
        /// only by its operation's On...OperationCompleted callback, which calls it with this proxy
        /// as sender. A field stays null until a handler is combined into it, and while it is null
        /// a finished call's result and any error are dropped without notice. These methods only
        /// test and invoke the fields and never assign them, so every handler a field holds was
        /// combined in from elsewhere in the class.
        /// </summary>
        private GetDownloadInfoByDeviceIdCompletedEventHandler GetDownloadInfoByDeviceIdCompletedHandlers;
        private GetScreenStateByDeviceIdCompletedEventHandler GetScreenStateByDeviceIdCompletedHandlers;
        private GetDeviceTimeByDeviceIdCompletedEventHandler GetDeviceTimeByDeviceIdCompletedHandlers;
        private GetLogListByDeviceIdCompletedEventHandler GetLogListByDeviceIdCompletedHandlers;
        private GetDebugsByDeviceIdCompletedEventHandler GetDebugsByDeviceIdCompletedHandlers;
        /// <summary>
        /// ClearDebugAndErrorLogs returns nothing, so this delegate is invoked with a plain
        /// AsyncCompletedEventArgs that carries only Error, Cancelled and UserState. The same holds
        /// for UpdateOnlinePlayersState, the three StoreMessage variants and the message calls from
        /// DeleteMessage to ClearExchangeTimeout. A handler of any of them learns of success only
        /// by finding Error null and Cancelled false.
        /// </summary>
        private ClearDebugAndErrorLogsCompletedEventHandler ClearDebugAndErrorLogsCompletedHandlers;
        private DebugByDeviceIdCompletedEventHandler DebugByDeviceIdCompletedHandlers;
        private UpdatePasswordByDeviceIdCompletedEventHandler UpdatePasswordByDeviceIdCompletedHandlers;
        private SetScreenStateByDeviceIdCompletedEventHandler SetScreenStateByDeviceIdCompletedHandlers;
        private UpdateOnlinePlayersStateCompletedEventHandler UpdateOnlinePlayersStateCompletedHandlers;
        /// <summary>
        /// The five queue_ fields are each invoked with their own queue_...CompletedEventArgs,
        /// built from the Results of the matching queue_ call. A handler combined into
        /// queue_SendCompletedHandlers therefore never sees a queue_Send2 reply, even when both
        /// calls run at the same time on one proxy.
        /// </summary>
        private queue_SendCompletedEventHandler queue_SendCompletedHandlers;
        private queue_Send2CompletedEventHandler queue_Send2CompletedHandlers;
        private queue_SendMessageCompletedEventHandler queue_SendMessageCompletedHandlers;
        private queue_DeleteNoMessageCompletedEventHandler queue_DeleteNoMessageCompletedHandlers;
        private queue_DeleteNoMessage2CompletedEventHandler queue_DeleteNoMessage2CompletedHandlers;
        private FindSendsByDeviceIdCompletedEventHandler FindSendsByDeviceIdCompletedHandlers;
        private UpdateSendStateCompletedEventHandler UpdateSendStateCompletedHandlers;
        private LEDSendCompletedEventHandler LEDSendCompletedHandlers;
        private GetPlayersOnlineInfoCompletedEventHandler GetPlayersOnlineInfoCompletedHandlers;
        private SaveBankCollectCompletedEventHandler SaveBankCollectCompletedHandlers;
        private SaveBankCollect_ModeCompletedEventHandler SaveBankCollect_ModeCompletedHandlers;
        private GetBankCollectCompletedEventHandler GetBankCollectCompletedHandlers;
        private LoadAllCompletedEventHandler LoadAllCompletedHandlers;
        private UpdateRssValueCompletedEventHandler UpdateRssValueCompletedHandlers;
        private UpdateRssValueListCompletedEventHandler UpdateRssValueListCompletedHandlers;
        private FindAreaListCompletedEventHandler FindAreaListCompletedHandlers;
        private SaveWeatherCompletedEventHandler SaveWeatherCompletedHandlers;
        private GetCurrentWeatherListCompletedEventHandler GetCurrentWeatherListCompletedHandlers;
        private GetCurrentWeatherListByCityIdsCompletedEventHandler GetCurrentWeatherListByCityIdsCompletedHandlers;
        private FindCurrentWeatherByCityIdCompletedEventHandler FindCurrentWeatherByCityIdCompletedHandlers;
        private FindIssueTimeByCityIdCompletedEventHandler FindIssueTimeByCityIdCompletedHandlers;
        private FindIssueTimeListByCityIdCompletedEventHandler FindIssueTimeListByCityIdCompletedHandlers;
        private SaveWeatherListCompletedEventHandler SaveWeatherListCompletedHandlers;
        private GetWeatherListCompletedEventHandler GetWeatherListCompletedHandlers;
        private GetWeatherListByCityIdsCompletedEventHandler GetWeatherListByCityIdsCompletedHandlers;
        private FindWeatherByCityIdCompletedEventHandler FindWeatherByCityIdCompletedHandlers;
        /// <summary>
        /// The three StoreMessage fields receive AsyncCompletedEventArgs because their operations
        /// return void. A handler can tell a failed store from a finished one only by checking
        /// Error, since no value comes back to inspect.
        /// </summary>
        private StoreMessageCompletedEventHandler StoreMessageCompletedHandlers;
        private StoreMessageWithCTCheckCompletedEventHandler StoreMessageWithCTCheckCompletedHandlers;
        private StoreMessageWithCCheckCompletedEventHandler StoreMessageWithCCheckCompletedHandlers;
        private PopMessagesCompletedEventHandler PopMessagesCompletedHandlers;
        private PopCategoryMessagesCompletedEventHandler PopCategoryMessagesCompletedHandlers;
        private DeleteMessageCompletedEventHandler DeleteMessageCompletedHandlers;
        private DelayMessageCompletedEventHandler DelayMessageCompletedHandlers;
        private DeleteMessagesCompletedEventHandler DeleteMessagesCompletedHandlers;
        private SetMessageStateCompletedEventHandler SetMessageStateCompletedHandlers;
        private SetMessageStateBatCompletedEventHandler SetMessageStateBatCompletedHandlers;
        private ClearExpiredMessagesCompletedEventHandler ClearExpiredMessagesCompletedHandlers;
        private ClearExchangeTimeoutCompletedEventHandler ClearExchangeTimeoutCompletedHandlers;
        /// <summary>
        /// The ny_UploadLoad...Count fields at the end of the list belong to five int-returning
        /// operations. Their handlers receive ny_...CompletedEventArgs built from a Results array
        /// whose first element is the boxed count. The earlier ny_ operations in this class raise
        /// events instead and use none of these fields.
        /// </summary>
        private ny_UploadLoadTerminalCountCompletedEventHandler ny_UploadLoadTerminalCountCompletedHandlers;
        private ny_UploadLoadX86CountCompletedEventHandler ny_UploadLoadX86CountCompletedHandlers;
        private ny_UploadLoadAndroidCountCompletedEventHandler ny_UploadLoadAndroidCountCompletedHandlers;
        private ny_UploadLoadOnlineX86CountCompletedEventHandler ny_UploadLoadOnlineX86CountCompletedHandlers;
        private ny_UploadLoadOnlineAndroidCountCompletedEventHandler ny_UploadLoadOnlineAndroidCountCompletedHandlers;
        
        /// <summary>
        /// Returns true only for an absolute URL whose host is localhost, compared without regard
        /// to case, and whose port is 1024 or higher. Null and empty input give false. A non-empty
        /// string that is not an absolute URI makes the Uri constructor throw, and the exception
        /// reaches the caller.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // Null and the empty string are answered before parsing, because new Uri throws on
            // either one. Both count as not local.
            if (((url == null) || (url == string.Empty))) {
                return false;
            }
            // The constructor needs an absolute URI. A relative path such as "DBService.asmx"
            // throws UriFormatException here, and nothing in this method catches it.
            Uri wsUri = new Uri(url);
            if (((wsUri.Port >= 1024) && (string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Document/literal with Wrapped parameters means the request body is a single element
        /// named after the operation, with one child element per parameter. The reply wraps the
        /// return value the same way, and XmlSerializer writes and reads both. This operation takes
        /// no parameters, so its wrapper element is empty.
        /// </summary>
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadGroupCount() {
            // Invoke blocks the calling thread until the reply arrives or the proxy's Timeout
            // passes, which is 100 seconds unless changed. It throws SoapException for a SOAP
            // fault and WebException for a transport failure or timeout. The string must equal
            // this method's name, because Invoke finds the method's SOAP settings by that name.
            // Renaming the method without the string, or the string without the method, breaks the
            // call.
            object[] results = this.Invoke("ny_UploadLoadGroupCount", new object[0]);
            // results holds the deserialized return values with the operation's return value
            // first. The cast unboxes that element, so it must hold a boxed int, and the int
            // reaches the caller unchanged.
            return ((int)(results[0]));
        }
        /// <summary>
        /// Convenience overload that passes a null userState. A handler then receives UserState
        /// null and cannot tell this call apart from other calls started the same way.
        /// </summary>
        public void ny_UploadLoadGroupCountAsync() {
            this.ny_UploadLoadGroupCountAsync(null);
        }
        /// <summary>
        /// userState travels untouched to the completion as UserState and is the key CancelAsync
        /// uses to cancel this call. A non-null userState must differ from that of every call still
        /// pending on this proxy, or InvokeAsync throws. For example, two overlapping calls could
        /// pass "first" and "second", and the handler would branch on e.UserState.
        /// </summary>
        public void ny_UploadLoadGroupCountAsync(object userState) {
            // The callback delegate is built on first use and then kept, so later calls reuse one
            // delegate. If two threads arrive here at once each may build its own, and either one
            // works because both point at the same method.
            if ((this.ny_UploadLoadGroupCountOperationCompleted == null)) {
                this.ny_UploadLoadGroupCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadGroupCountOperationCompleted);
            }
            // InvokeAsync returns at once while the request runs in the background. When the
            // request ends, the callback is posted through the SynchronizationContext that was
            // current at this call. A call started on a UI thread therefore completes on that UI
            // thread, and a call started without a context completes on a pool thread.
            this.InvokeAsync("ny_UploadLoadGroupCount", new object[0], this.ny_UploadLoadGroupCountOperationCompleted, userState);
        }
        /// <summary>
        /// Receives the InvokeCompletedEventArgs that InvokeAsync produced and turns it into the
        /// typed arguments of ny_UploadLoadGroupCountCompleted.
        /// </summary>
        private void Onny_UploadLoadGroupCountOperationCompleted(object arg) {
            // Without a subscriber, the result and any exception from the call are discarded.
            // Nothing is rethrown here, so an unobserved failure leaves no trace.
            if ((this.ny_UploadLoadGroupCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // Results, Error, Cancelled and UserState are copied across unchanged, and the
                // typed arguments read the count from Results. A handler should check Error and
                // Cancelled first, since a failed or cancelled call brought no reply to read.
                this.ny_UploadLoadGroupCountCompleted(this, new ny_UploadLoadGroupCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string ny_UploadLoadGroupStruct() {
            object[] results = this.Invoke("ny_UploadLoadGroupStruct", new object[0]);
            // A reference cast, unlike the int unboxing above, accepts null. A reply without a
            // string value therefore reaches the caller as a null string rather than as an
            // exception, and callers must allow for it.
            return ((string)(results[0]));
        }
        public void ny_UploadLoadGroupStructAsync() {
            this.ny_UploadLoadGroupStructAsync(null);
        }
        public void ny_UploadLoadGroupStructAsync(object userState) {
            // Each operation has its own callback field, so callbacks for ny_UploadLoadGroupStruct
            // and ny_UploadLoadGroupCount never mix even when both are in flight. This field is
            // never reset to null in these methods, so one delegate serves the proxy for its whole
            // life.
            if ((this.ny_UploadLoadGroupStructOperationCompleted == null)) {
                this.ny_UploadLoadGroupStructOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadGroupStructOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadGroupStruct", new object[0], this.ny_UploadLoadGroupStructOperationCompleted, userState);
        }
        private void Onny_UploadLoadGroupStructOperationCompleted(object arg) {
            // Handlers subscribed after the reply has arrived do not see this call's outcome. Only
            // the subscribers present when this callback runs are called.
            if ((this.ny_UploadLoadGroupStructCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadGroupStructCompleted(this, new ny_UploadLoadGroupStructCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string ny_UploadLoadGroupList() {
            object[] results = this.Invoke("ny_UploadLoadGroupList", new object[0]);
            // The reply passes back as one string. Nothing in this method splits or parses it, so
            // any structure inside it is left to the caller to read.
            return ((string)(results[0]));
        }
        public void ny_UploadLoadGroupListAsync() {
            this.ny_UploadLoadGroupListAsync(null);
        }
        public void ny_UploadLoadGroupListAsync(object userState) {
            if ((this.ny_UploadLoadGroupListOperationCompleted == null)) {
                this.ny_UploadLoadGroupListOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadGroupListOperationCompleted);
            }
            // The userState given to ny_UploadLoadGroupListAsync comes back as e.UserState in
            // ny_UploadLoadGroupListCompleted. That is the only per-call value here, since the
            // argument array is empty.
            this.InvokeAsync("ny_UploadLoadGroupList", new object[0], this.ny_UploadLoadGroupListOperationCompleted, userState);
        }
        private void Onny_UploadLoadGroupListOperationCompleted(object arg) {
            // Each completion raises only its own operation's event, here
            // ny_UploadLoadGroupListCompleted, with this proxy as sender. One handler can serve
            // several proxies by looking at sender.
            if ((this.ny_UploadLoadGroupListCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadGroupListCompleted(this, new ny_UploadLoadGroupListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadProgramCount() {
            object[] results = this.Invoke("ny_UploadLoadProgramCount", new object[0]);
            // A reply the XmlSerializer cannot read as xs:int makes Invoke throw before this cast
            // is reached. Once Invoke returns, the element is already a boxed int.
            return ((int)(results[0]));
        }
        public void ny_UploadLoadProgramCountAsync() {
            this.ny_UploadLoadProgramCountAsync(null);
        }
        public void ny_UploadLoadProgramCountAsync(object userState) {
            if ((this.ny_UploadLoadProgramCountOperationCompleted == null)) {
                this.ny_UploadLoadProgramCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadProgramCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadProgramCount", new object[0], this.ny_UploadLoadProgramCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadProgramCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadProgramCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // A handler that throws lets the exception leave this callback on whatever thread
                // runs it, which for a call started on a UI thread is that UI thread. Subscribers
                // later in the invocation list are then not called for this completion.
                this.ny_UploadLoadProgramCountCompleted(this, new ny_UploadLoadProgramCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadResourceCount() {
            object[] results = this.Invoke("ny_UploadLoadResourceCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadResourceCountAsync() {
            this.ny_UploadLoadResourceCountAsync(null);
        }
        /// <summary>
        /// Passing a userState here is what makes CancelAsync(userState) possible. After
        /// cancelling, ny_UploadLoadResourceCountCompleted still fires, with Cancelled true and no
        /// count to read, so handlers must test Cancelled before using the result.
        /// </summary>
        public void ny_UploadLoadResourceCountAsync(object userState) {
            if ((this.ny_UploadLoadResourceCountOperationCompleted == null)) {
                this.ny_UploadLoadResourceCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadResourceCountOperationCompleted);
            }
            // The same empty argument array goes out as for the blocking form. Only the operation
            // name selects ny_UploadLoadResourceCount on the service.
            this.InvokeAsync("ny_UploadLoadResourceCount", new object[0], this.ny_UploadLoadResourceCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadResourceCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadResourceCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadResourceCountCompleted(this, new ny_UploadLoadResourceCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadUserCount() {
            object[] results = this.Invoke("ny_UploadLoadUserCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadUserCountAsync() {
            this.ny_UploadLoadUserCountAsync(null);
        }
        public void ny_UploadLoadUserCountAsync(object userState) {
            if ((this.ny_UploadLoadUserCountOperationCompleted == null)) {
                this.ny_UploadLoadUserCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadUserCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadUserCount", new object[0], this.ny_UploadLoadUserCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadUserCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadUserCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // When several handlers are subscribed, all of them receive the same
                // ny_UploadLoadUserCountCompletedEventArgs instance, one after another in
                // subscription order. A handler that keeps the instance shares it with the others.
                this.ny_UploadLoadUserCountCompleted(this, new ny_UploadLoadUserCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadRoleCount() {
            // Calling this blocking form from a UI thread freezes that thread until Invoke returns
            // or times out. ny_UploadLoadRoleCountAsync avoids the freeze by returning at once and
            // reporting through ny_UploadLoadRoleCountCompleted.
            object[] results = this.Invoke("ny_UploadLoadRoleCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadRoleCountAsync() {
            this.ny_UploadLoadRoleCountAsync(null);
        }
        public void ny_UploadLoadRoleCountAsync(object userState) {
            if ((this.ny_UploadLoadRoleCountOperationCompleted == null)) {
                this.ny_UploadLoadRoleCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadRoleCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadRoleCount", new object[0], this.ny_UploadLoadRoleCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadRoleCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadRoleCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadRoleCountCompleted(this, new ny_UploadLoadRoleCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadLogCount() {
            object[] results = this.Invoke("ny_UploadLoadLogCount", new object[0]);
            // The boxed int in results[0] becomes the method's return value. No other status
            // channel exists, so a failure is seen only as an exception thrown from Invoke on the
            // line above.
            return ((int)(results[0]));
        }
        public void ny_UploadLoadLogCountAsync() {
            this.ny_UploadLoadLogCountAsync(null);
        }
        public void ny_UploadLoadLogCountAsync(object userState) {
            if ((this.ny_UploadLoadLogCountOperationCompleted == null)) {
                this.ny_UploadLoadLogCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadLogCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadLogCount", new object[0], this.ny_UploadLoadLogCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadLogCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadLogCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadLogCountCompleted(this, new ny_UploadLoadLogCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadFacelogCount() {
            // Like the other ny_UploadLoad...Count calls, this one sends an empty parameter list.
            // The name string is the only thing that picks the operation, so a typo in it fails at
            // run time rather than at compile time.
            object[] results = this.Invoke("ny_UploadLoadFacelogCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadFacelogCountAsync() {
            this.ny_UploadLoadFacelogCountAsync(null);
        }
        public void ny_UploadLoadFacelogCountAsync(object userState) {
            if ((this.ny_UploadLoadFacelogCountOperationCompleted == null)) {
                this.ny_UploadLoadFacelogCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadFacelogCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadFacelogCount", new object[0], this.ny_UploadLoadFacelogCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadFacelogCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadFacelogCountCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // ny_UploadLoadFacelogCountCompleted gets a new arguments object on every
                // completion. A handler may keep it without a later call overwriting it.
                this.ny_UploadLoadFacelogCountCompleted(this, new ny_UploadLoadFacelogCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// model is written by XmlSerializer from the public fields and properties of
        /// SysConfigModel. The object itself is neither sent back nor changed by this call, so any
        /// value the service assigns stays on the service side.
        /// </summary>
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool ny_SaveClientInfo(SysConfigModel model) {
            object[] results = this.Invoke("ny_SaveClientInfo", new object[] {model});
            // A false reply and a failed call are different outcomes. False arrives here as the
            // unboxed bool, while a fault or transport error is thrown by Invoke and never reaches
            // this line.
            return ((bool)(results[0]));
        }
        public void ny_SaveClientInfoAsync(SysConfigModel model) {
            this.ny_SaveClientInfoAsync(model, null);
        }
        public void ny_SaveClientInfoAsync(SysConfigModel model, object userState) {
            if ((this.ny_SaveClientInfoOperationCompleted == null)) {
                this.ny_SaveClientInfoOperationCompleted = new SendOrPostCallback(this.Onny_SaveClientInfoOperationCompleted);
            }
            // The same single-element array carries model for the asynchronous form. The bool
            // arrives later in ny_SaveClientInfoCompleted rather than as a return value.
            this.InvokeAsync("ny_SaveClientInfo", new object[] {model}, this.ny_SaveClientInfoOperationCompleted, userState);
        }
        private void Onny_SaveClientInfoOperationCompleted(object arg) {
            if ((this.ny_SaveClientInfoCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_SaveClientInfoCompleted(this, new ny_SaveClientInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool ny_DeleteClientInfoByStartLikeTagkey(string tagkey) {
            // tagkey goes out as one string element exactly as passed. Any matching on it happens
            // in the service, not here, and a null tagkey is handed to the serializer as it is.
            object[] results = this.Invoke("ny_DeleteClientInfoByStartLikeTagkey", new object[] {tagkey});
            return ((bool)(results[0]));
        }
        public void ny_DeleteClientInfoByStartLikeTagkeyAsync(string tagkey) {
            this.ny_DeleteClientInfoByStartLikeTagkeyAsync(tagkey, null);
        }
        public void ny_DeleteClientInfoByStartLikeTagkeyAsync(string tagkey, object userState) {
            if ((this.ny_DeleteClientInfoByStartLikeTagkeyOperationCompleted == null)) {
                this.ny_DeleteClientInfoByStartLikeTagkeyOperationCompleted = new SendOrPostCallback(this.Onny_DeleteClientInfoByStartLikeTagkeyOperationCompleted);
            }
            this.InvokeAsync("ny_DeleteClientInfoByStartLikeTagkey", new object[] {tagkey}, this.ny_DeleteClientInfoByStartLikeTagkeyOperationCompleted, userState);
        }
        private void Onny_DeleteClientInfoByStartLikeTagkeyOperationCompleted(object arg) {
            if ((this.ny_DeleteClientInfoByStartLikeTagkeyCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_DeleteClientInfoByStartLikeTagkeyCompleted(this, new ny_DeleteClientInfoByStartLikeTagkeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool BackupDB(string fileName) {
            // fileName is passed as given and is not checked here. Because Invoke waits for the
            // whole operation, the proxy's Timeout caps how long the caller waits for the bool,
            // and a longer operation shows up as a WebException.
            object[] results = this.Invoke("BackupDB", new object[] {fileName});
            return ((bool)(results[0]));
        }
        public void BackupDBAsync(string fileName) {
            this.BackupDBAsync(fileName, null);
        }
        public void BackupDBAsync(string fileName, object userState) {
            if ((this.BackupDBOperationCompleted == null)) {
                this.BackupDBOperationCompleted = new SendOrPostCallback(this.OnBackupDBOperationCompleted);
            }
            // BackupDBAsync returns before the service starts the work. A caller that needs to
            // know the outcome must wait for BackupDBCompleted, where Error set or the bool false
            // are the two ways of failing.
            this.InvokeAsync("BackupDB", new object[] {fileName}, this.BackupDBOperationCompleted, userState);
        }
        private void OnBackupDBOperationCompleted(object arg) {
            if ((this.BackupDBCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.BackupDBCompleted(this, new BackupDBCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] CheckAllTable() {
            object[] results = this.Invoke("CheckAllTable", new object[0]);
            // A reference cast, so a null array passes through. A caller that loops over the
            // result must expect a null array as well as an empty one.
            return ((string[])(results[0]));
        }
        public void CheckAllTableAsync() {
            this.CheckAllTableAsync(null);
        }
        public void CheckAllTableAsync(object userState) {
            if ((this.CheckAllTableOperationCompleted == null)) {
                this.CheckAllTableOperationCompleted = new SendOrPostCallback(this.OnCheckAllTableOperationCompleted);
            }
            this.InvokeAsync("CheckAllTable", new object[0], this.CheckAllTableOperationCompleted, userState);
        }
        private void OnCheckAllTableOperationCompleted(object arg) {
            if ((this.CheckAllTableCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // CheckAllTableCompletedEventArgs receives the whole Results array. Its first
                // element is the string array that the blocking CheckAllTable would return.
                this.CheckAllTableCompleted(this, new CheckAllTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool RepairTable(string tableNameStr) {
            // tableNameStr is the only argument. RepairTable and OptimizeTable send the same
            // one-string array and differ only in the operation name given to Invoke, so swapping
            // the names would run the other operation with no error here.
            object[] results = this.Invoke("RepairTable", new object[] {tableNameStr});
            return ((bool)(results[0]));
        }
        public void RepairTableAsync(string tableNameStr) {
            this.RepairTableAsync(tableNameStr, null);
        }
        public void RepairTableAsync(string tableNameStr, object userState) {
            if ((this.RepairTableOperationCompleted == null)) {
                this.RepairTableOperationCompleted = new SendOrPostCallback(this.OnRepairTableOperationCompleted);
            }
            this.InvokeAsync("RepairTable", new object[] {tableNameStr}, this.RepairTableOperationCompleted, userState);
        }
        private void OnRepairTableOperationCompleted(object arg) {
            if ((this.RepairTableCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.RepairTableCompleted(this, new RepairTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool RepairAllTable() {
            // RepairAllTable takes no argument, so the whole request is the empty wrapper element
            // named after the operation. The bool comes back through results[0] as for the other
            // table calls.
            object[] results = this.Invoke("RepairAllTable", new object[0]);
            return ((bool)(results[0]));
        }
        public void RepairAllTableAsync() {
            this.RepairAllTableAsync(null);
        }
        public void RepairAllTableAsync(object userState) {
            if ((this.RepairAllTableOperationCompleted == null)) {
                this.RepairAllTableOperationCompleted = new SendOrPostCallback(this.OnRepairAllTableOperationCompleted);
            }
            this.InvokeAsync("RepairAllTable", new object[0], this.RepairAllTableOperationCompleted, userState);
        }
        private void OnRepairAllTableOperationCompleted(object arg) {
            if ((this.RepairAllTableCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.RepairAllTableCompleted(this, new RepairAllTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool OptimizeTable(string tableNameStr) {
            object[] results = this.Invoke("OptimizeTable", new object[] {tableNameStr});
            return ((bool)(results[0]));
        }
        public void OptimizeTableAsync(string tableNameStr) {
            this.OptimizeTableAsync(tableNameStr, null);
        }
        public void OptimizeTableAsync(string tableNameStr, object userState) {
            if ((this.OptimizeTableOperationCompleted == null)) {
                this.OptimizeTableOperationCompleted = new SendOrPostCallback(this.OnOptimizeTableOperationCompleted);
            }
            // OptimizeTableAsync uses the argument shape of the blocking form, a single
            // tableNameStr. It completes through OptimizeTableCompleted with the bool held in
            // Results.
            this.InvokeAsync("OptimizeTable", new object[] {tableNameStr}, this.OptimizeTableOperationCompleted, userState);
        }
        private void OnOptimizeTableOperationCompleted(object arg) {
            if ((this.OptimizeTableCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.OptimizeTableCompleted(this, new OptimizeTableCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CacheServerModel[] FindAllCacheServer() {
            object[] results = this.Invoke("FindAllCacheServer", new object[0]);
            // The cast yields an array of new CacheServerModel objects read from this reply.
            // Editing them changes nothing on the service, and a reply without an array gives
            // null.
            return ((CacheServerModel[])(results[0]));
        }
        public void FindAllCacheServerAsync() {
            this.FindAllCacheServerAsync(null);
        }
        public void FindAllCacheServerAsync(object userState) {
            if ((this.FindAllCacheServerOperationCompleted == null)) {
                this.FindAllCacheServerOperationCompleted = new SendOrPostCallback(this.OnFindAllCacheServerOperationCompleted);
            }
            this.InvokeAsync("FindAllCacheServer", new object[0], this.FindAllCacheServerOperationCompleted, userState);
        }
        private void OnFindAllCacheServerOperationCompleted(object arg) {
            if ((this.FindAllCacheServerCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindAllCacheServerCompleted(this, new FindAllCacheServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SaveResource(ResourceModel model) {
            // SaveResource sends one ResourceModel. Like every model argument here, it is written
            // by XmlSerializer, so only its public, serializable members reach the service.
            object[] results = this.Invoke("SaveResource", new object[] {model});
            return ((bool)(results[0]));
        }
        public void SaveResourceAsync(ResourceModel model) {
            this.SaveResourceAsync(model, null);
        }
        public void SaveResourceAsync(ResourceModel model, object userState) {
            if ((this.SaveResourceOperationCompleted == null)) {
                this.SaveResourceOperationCompleted = new SendOrPostCallback(this.OnSaveResourceOperationCompleted);
            }
            this.InvokeAsync("SaveResource", new object[] {model}, this.SaveResourceOperationCompleted, userState);
        }
        private void OnSaveResourceOperationCompleted(object arg) {
            if ((this.SaveResourceCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SaveResourceCompleted(this, new SaveResourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool DeleteResource(long id) {
            // id is boxed into the argument array as a long and written as xs:long. DeleteResource
            // and GetResouce both send their id this way.
            object[] results = this.Invoke("DeleteResource", new object[] {id});
            return ((bool)(results[0]));
        }
        public void DeleteResourceAsync(long id) {
            this.DeleteResourceAsync(id, null);
        }
        public void DeleteResourceAsync(long id, object userState) {
            if ((this.DeleteResourceOperationCompleted == null)) {
                this.DeleteResourceOperationCompleted = new SendOrPostCallback(this.OnDeleteResourceOperationCompleted);
            }
            this.InvokeAsync("DeleteResource", new object[] {id}, this.DeleteResourceOperationCompleted, userState);
        }
        private void OnDeleteResourceOperationCompleted(object arg) {
            if ((this.DeleteResourceCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeleteResourceCompleted(this, new DeleteResourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public long GetResouceID(string path) {
            object[] results = this.Invoke("GetResouceID", new object[] {path});
            // The reply is unboxed as long, the type of the id that DeleteResource and GetResouce
            // take. The value from GetResouceID can therefore be passed straight to either of
            // them.
            return ((long)(results[0]));
        }
        public void GetResouceIDAsync(string path) {
            this.GetResouceIDAsync(path, null);
        }
        public void GetResouceIDAsync(string path, object userState) {
            if ((this.GetResouceIDOperationCompleted == null)) {
                this.GetResouceIDOperationCompleted = new SendOrPostCallback(this.OnGetResouceIDOperationCompleted);
            }
            this.InvokeAsync("GetResouceID", new object[] {path}, this.GetResouceIDOperationCompleted, userState);
        }
        private void OnGetResouceIDOperationCompleted(object arg) {
            if ((this.GetResouceIDCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetResouceIDCompleted(this, new GetResouceIDCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ResourceModel GetResouce(long id) {
            object[] results = this.Invoke("GetResouce", new object[] {id});
            // If the reply carries no ResourceModel, this cast yields null rather than throwing.
            // Callers must check the result before reading its members.
            return ((ResourceModel)(results[0]));
        }
        public void GetResouceAsync(long id) {
            this.GetResouceAsync(id, null);
        }
        public void GetResouceAsync(long id, object userState) {
            if ((this.GetResouceOperationCompleted == null)) {
                this.GetResouceOperationCompleted = new SendOrPostCallback(this.OnGetResouceOperationCompleted);
            }
            this.InvokeAsync("GetResouce", new object[] {id}, this.GetResouceOperationCompleted, userState);
        }
        private void OnGetResouceOperationCompleted(object arg) {
            if ((this.GetResouceCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetResouceCompleted(this, new GetResouceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SycResouceToCacheServer(long rsID, long csID) {
            // rsID and csID are positional. SycResouceToCacheServer(5, 2) sends rsID 5 and csID 2.
            // Swapping them in this array would send 2 as rsID with no error on this side, since
            // both are long.
            object[] results = this.Invoke("SycResouceToCacheServer", new object[] {rsID, csID});
            return ((bool)(results[0]));
        }
        public void SycResouceToCacheServerAsync(long rsID, long csID) {
            this.SycResouceToCacheServerAsync(rsID, csID, null);
        }
        public void SycResouceToCacheServerAsync(long rsID, long csID, object userState) {
            if ((this.SycResouceToCacheServerOperationCompleted == null)) {
                this.SycResouceToCacheServerOperationCompleted = new SendOrPostCallback(this.OnSycResouceToCacheServerOperationCompleted);
            }
            this.InvokeAsync("SycResouceToCacheServer", new object[] {rsID, csID}, this.SycResouceToCacheServerOperationCompleted, userState);
        }
        private void OnSycResouceToCacheServerOperationCompleted(object arg) {
            if ((this.SycResouceToCacheServerCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SycResouceToCacheServerCompleted(this, new SycResouceToCacheServerCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int GetSycStatus(long rsID, long csID) {
            // GetSycStatus takes the same rsID, csID pair in the same order as
            // SycResouceToCacheServer. It returns an int unboxed from results[0], so a reply that
            // is not xs:int fails inside Invoke.
            object[] results = this.Invoke("GetSycStatus", new object[] {rsID, csID});
            return ((int)(results[0]));
        }
        public void GetSycStatusAsync(long rsID, long csID) {
            this.GetSycStatusAsync(rsID, csID, null);
        }
        public void GetSycStatusAsync(long rsID, long csID, object userState) {
            if ((this.GetSycStatusOperationCompleted == null)) {
                this.GetSycStatusOperationCompleted = new SendOrPostCallback(this.OnGetSycStatusOperationCompleted);
            }
            // Polling GetSycStatusAsync for several pairs at once needs a distinct non-null
            // userState per pending call, for example a string built from rsID and csID such as
            // "5-2".
            this.InvokeAsync("GetSycStatus", new object[] {rsID, csID}, this.GetSycStatusOperationCompleted, userState);
        }
        private void OnGetSycStatusOperationCompleted(object arg) {
            if ((this.GetSycStatusCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetSycStatusCompleted(this, new GetSycStatusCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public PlayerModel FindPlayerByDeviceId(string deviceId) {
            // deviceId is the key for the ByDeviceId and Update calls below. It is sent as given,
            // with no trimming or case change here, and a reply without a player gives null
            // through the reference cast.
            object[] results = this.Invoke("FindPlayerByDeviceId", new object[] {deviceId});
            return ((PlayerModel)(results[0]));
        }
        public void FindPlayerByDeviceIdAsync(string deviceId) {
            this.FindPlayerByDeviceIdAsync(deviceId, null);
        }
        public void FindPlayerByDeviceIdAsync(string deviceId, object userState) {
            if ((this.FindPlayerByDeviceIdOperationCompleted == null)) {
                this.FindPlayerByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnFindPlayerByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("FindPlayerByDeviceId", new object[] {deviceId}, this.FindPlayerByDeviceIdOperationCompleted, userState);
        }
        private void OnFindPlayerByDeviceIdOperationCompleted(object arg) {
            if ((this.FindPlayerByDeviceIdCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindPlayerByDeviceIdCompleted(this, new FindPlayerByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public PlayerModel[] GetAllPlayers() {
            object[] results = this.Invoke("GetAllPlayers", new object[0]);
            // Returns a freshly deserialized PlayerModel array covering every player the service
            // reports. FindPlayerByDeviceId instead returns one PlayerModel for a single deviceId.
            return ((PlayerModel[])(results[0]));
        }
        public void GetAllPlayersAsync() {
            this.GetAllPlayersAsync(null);
        }
        public void GetAllPlayersAsync(object userState) {
            if ((this.GetAllPlayersOperationCompleted == null)) {
                this.GetAllPlayersOperationCompleted = new SendOrPostCallback(this.OnGetAllPlayersOperationCompleted);
            }
            this.InvokeAsync("GetAllPlayers", new object[0], this.GetAllPlayersOperationCompleted, userState);
        }
        private void OnGetAllPlayersOperationCompleted(object arg) {
            if ((this.GetAllPlayersCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetAllPlayersCompleted(this, new GetAllPlayersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] GetAllPlayerMacs() {
            object[] results = this.Invoke("GetAllPlayerMacs", new object[0]);
            // GetAllPlayerMacs returns a plain string array, and the cast lets a null array
            // through. GetAllDidNames below has the same shape.
            return ((string[])(results[0]));
        }
        public void GetAllPlayerMacsAsync() {
            this.GetAllPlayerMacsAsync(null);
        }
        public void GetAllPlayerMacsAsync(object userState) {
            if ((this.GetAllPlayerMacsOperationCompleted == null)) {
                this.GetAllPlayerMacsOperationCompleted = new SendOrPostCallback(this.OnGetAllPlayerMacsOperationCompleted);
            }
            this.InvokeAsync("GetAllPlayerMacs", new object[0], this.GetAllPlayerMacsOperationCompleted, userState);
        }
        private void OnGetAllPlayerMacsOperationCompleted(object arg) {
            if ((this.GetAllPlayerMacsCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetAllPlayerMacsCompleted(this, new GetAllPlayerMacsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] GetAllDidNames() {
            object[] results = this.Invoke("GetAllDidNames", new object[0]);
            return ((string[])(results[0]));
        }
        public void GetAllDidNamesAsync() {
            this.GetAllDidNamesAsync(null);
        }
        public void GetAllDidNamesAsync(object userState) {
            if ((this.GetAllDidNamesOperationCompleted == null)) {
                this.GetAllDidNamesOperationCompleted = new SendOrPostCallback(this.OnGetAllDidNamesOperationCompleted);
            }
            // The argument list is empty, so userState is the only per-call value. It returns in
            // GetAllDidNamesCompleted as UserState.
            this.InvokeAsync("GetAllDidNames", new object[0], this.GetAllDidNamesOperationCompleted, userState);
        }
        private void OnGetAllDidNamesOperationCompleted(object arg) {
            if ((this.GetAllDidNamesCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetAllDidNamesCompleted(this, new GetAllDidNamesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateInfo(PlayerModel player) {
            // player is sent whole, and the bool reply is the only feedback. Fields the service
            // changes are not copied back into player.
            object[] results = this.Invoke("UpdateInfo", new object[] {player});
            return ((bool)(results[0]));
        }
        public void UpdateInfoAsync(PlayerModel player) {
            this.UpdateInfoAsync(player, null);
        }
        public void UpdateInfoAsync(PlayerModel player, object userState) {
            if ((this.UpdateInfoOperationCompleted == null)) {
                this.UpdateInfoOperationCompleted = new SendOrPostCallback(this.OnUpdateInfoOperationCompleted);
            }
            this.InvokeAsync("UpdateInfo", new object[] {player}, this.UpdateInfoOperationCompleted, userState);
        }
        private void OnUpdateInfoOperationCompleted(object arg) {
            if ((this.UpdateInfoCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateInfoCompleted(this, new UpdateInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateSelfIP(string deviceId, string ip) {
            // deviceId comes first and ip second. UpdateSelfIP and UpdateIP send identical
            // argument arrays and differ only in the operation name.
            object[] results = this.Invoke("UpdateSelfIP", new object[] {deviceId, ip});
            return ((bool)(results[0]));
        }
        public void UpdateSelfIPAsync(string deviceId, string ip) {
            this.UpdateSelfIPAsync(deviceId, ip, null);
        }
        public void UpdateSelfIPAsync(string deviceId, string ip, object userState) {
            if ((this.UpdateSelfIPOperationCompleted == null)) {
                this.UpdateSelfIPOperationCompleted = new SendOrPostCallback(this.OnUpdateSelfIPOperationCompleted);
            }
            this.InvokeAsync("UpdateSelfIP", new object[] {deviceId, ip}, this.UpdateSelfIPOperationCompleted, userState);
        }
        private void OnUpdateSelfIPOperationCompleted(object arg) {
            if ((this.UpdateSelfIPCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateSelfIPCompleted(this, new UpdateSelfIPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateIP(string deviceId, string ip) {
            object[] results = this.Invoke("UpdateIP", new object[] {deviceId, ip});
            return ((bool)(results[0]));
        }
        public void UpdateIPAsync(string deviceId, string ip) {
            this.UpdateIPAsync(deviceId, ip, null);
        }
        public void UpdateIPAsync(string deviceId, string ip, object userState) {
            if ((this.UpdateIPOperationCompleted == null)) {
                this.UpdateIPOperationCompleted = new SendOrPostCallback(this.OnUpdateIPOperationCompleted);
            }
            // Two overlapping UpdateIPAsync calls for different devices need different non-null
            // userState values to be told apart in UpdateIPCompleted. Passing the deviceId itself
            // is one way to do that.
            this.InvokeAsync("UpdateIP", new object[] {deviceId, ip}, this.UpdateIPOperationCompleted, userState);
        }
        private void OnUpdateIPOperationCompleted(object arg) {
            if ((this.UpdateIPCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateIPCompleted(this, new UpdateIPCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateLastOnlineTime(string deviceId) {
            // UpdateLastOnlineTime sends only deviceId. No time value is passed from this side.
            object[] results = this.Invoke("UpdateLastOnlineTime", new object[] {deviceId});
            return ((bool)(results[0]));
        }
        public void UpdateLastOnlineTimeAsync(string deviceId) {
            this.UpdateLastOnlineTimeAsync(deviceId, null);
        }
        public void UpdateLastOnlineTimeAsync(string deviceId, object userState) {
            if ((this.UpdateLastOnlineTimeOperationCompleted == null)) {
                this.UpdateLastOnlineTimeOperationCompleted = new SendOrPostCallback(this.OnUpdateLastOnlineTimeOperationCompleted);
            }
            this.InvokeAsync("UpdateLastOnlineTime", new object[] {deviceId}, this.UpdateLastOnlineTimeOperationCompleted, userState);
        }
        private void OnUpdateLastOnlineTimeOperationCompleted(object arg) {
            if ((this.UpdateLastOnlineTimeCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateLastOnlineTimeCompleted(this, new UpdateLastOnlineTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateName(string deviceId, string name) {
            object[] results = this.Invoke("UpdateName", new object[] {deviceId, name});
            // UpdateName("A1", "Hall") sends deviceId "A1" then name "Hall". Both are strings, so
            // a swapped order would compile and go out unnoticed.
            return ((bool)(results[0]));
        }
        public void UpdateNameAsync(string deviceId, string name) {
            this.UpdateNameAsync(deviceId, name, null);
        }
        public void UpdateNameAsync(string deviceId, string name, object userState) {
            if ((this.UpdateNameOperationCompleted == null)) {
                this.UpdateNameOperationCompleted = new SendOrPostCallback(this.OnUpdateNameOperationCompleted);
            }
            this.InvokeAsync("UpdateName", new object[] {deviceId, name}, this.UpdateNameOperationCompleted, userState);
        }
        private void OnUpdateNameOperationCompleted(object arg) {
            if ((this.UpdateNameCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateNameCompleted(this, new UpdateNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateSchedulingName(string deviceId, string schedulingName) {
            object[] results = this.Invoke("UpdateSchedulingName", new object[] {deviceId, schedulingName});
            // schedulingName is sent as a plain string after deviceId, and the bool reply is
            // passed back unchanged.
            return ((bool)(results[0]));
        }
        public void UpdateSchedulingNameAsync(string deviceId, string schedulingName) {
            this.UpdateSchedulingNameAsync(deviceId, schedulingName, null);
        }
        public void UpdateSchedulingNameAsync(string deviceId, string schedulingName, object userState) {
            if ((this.UpdateSchedulingNameOperationCompleted == null)) {
                this.UpdateSchedulingNameOperationCompleted = new SendOrPostCallback(this.OnUpdateSchedulingNameOperationCompleted);
            }
            this.InvokeAsync("UpdateSchedulingName", new object[] {deviceId, schedulingName}, this.UpdateSchedulingNameOperationCompleted, userState);
        }
        private void OnUpdateSchedulingNameOperationCompleted(object arg) {
            if ((this.UpdateSchedulingNameCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateSchedulingNameCompleted(this, new UpdateSchedulingNameCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateSwitchTime(string deviceId, string switchTime) {
            object[] results = this.Invoke("UpdateSwitchTime", new object[] {deviceId, switchTime});
            // switchTime is a string, not a DateTime, so no formatting or time zone handling
            // happens here. The caller supplies the exact text that goes on the wire.
            return ((bool)(results[0]));
        }
        public void UpdateSwitchTimeAsync(string deviceId, string switchTime) {
            this.UpdateSwitchTimeAsync(deviceId, switchTime, null);
        }
        public void UpdateSwitchTimeAsync(string deviceId, string switchTime, object userState) {
            if ((this.UpdateSwitchTimeOperationCompleted == null)) {
                this.UpdateSwitchTimeOperationCompleted = new SendOrPostCallback(this.OnUpdateSwitchTimeOperationCompleted);
            }
            this.InvokeAsync("UpdateSwitchTime", new object[] {deviceId, switchTime}, this.UpdateSwitchTimeOperationCompleted, userState);
        }
        private void OnUpdateSwitchTimeOperationCompleted(object arg) {
            if ((this.UpdateSwitchTimeCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateSwitchTimeCompleted(this, new UpdateSwitchTimeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateAttribute(string deviceId, string name, string value) {
            // The three strings go out in fixed order: deviceId, name, value.
            // UpdateAttribute("A1", "volume", "30") sends them in exactly that order.
            object[] results = this.Invoke("UpdateAttribute", new object[] {deviceId, name, value});
            return ((bool)(results[0]));
        }
        public void UpdateAttributeAsync(string deviceId, string name, string value) {
            this.UpdateAttributeAsync(deviceId, name, value, null);
        }
        public void UpdateAttributeAsync(string deviceId, string name, string value, object userState) {
            if ((this.UpdateAttributeOperationCompleted == null)) {
                this.UpdateAttributeOperationCompleted = new SendOrPostCallback(this.OnUpdateAttributeOperationCompleted);
            }
            this.InvokeAsync("UpdateAttribute", new object[] {deviceId, name, value}, this.UpdateAttributeOperationCompleted, userState);
        }
        private void OnUpdateAttributeOperationCompleted(object arg) {
            if ((this.UpdateAttributeCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateAttributeCompleted(this, new UpdateAttributeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateAttributes(string deviceId, string[] keys, string[] values) {
            // keys and values travel as two separate arrays. Nothing here checks that they have
            // the same length or pairs them, so keeping keys[i] with values[i] is up to the
            // caller.
            object[] results = this.Invoke("UpdateAttributes", new object[] {deviceId, keys, values});
            return ((bool)(results[0]));
        }
        public void UpdateAttributesAsync(string deviceId, string[] keys, string[] values) {
            this.UpdateAttributesAsync(deviceId, keys, values, null);
        }
        public void UpdateAttributesAsync(string deviceId, string[] keys, string[] values, object userState) {
            if ((this.UpdateAttributesOperationCompleted == null)) {
                this.UpdateAttributesOperationCompleted = new SendOrPostCallback(this.OnUpdateAttributesOperationCompleted);
            }
            this.InvokeAsync("UpdateAttributes", new object[] {deviceId, keys, values}, this.UpdateAttributesOperationCompleted, userState);
        }
        private void OnUpdateAttributesOperationCompleted(object arg) {
            if ((this.UpdateAttributesCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateAttributesCompleted(this, new UpdateAttributesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool Register(string deviceId, string key) {
            // Register sends deviceId and key as two strings and returns the service's bool. The
            // key is passed through untouched.
            object[] results = this.Invoke("Register", new object[] {deviceId, key});
            return ((bool)(results[0]));
        }
        public void RegisterAsync(string deviceId, string key) {
            this.RegisterAsync(deviceId, key, null);
        }
        public void RegisterAsync(string deviceId, string key, object userState) {
            if ((this.RegisterOperationCompleted == null)) {
                this.RegisterOperationCompleted = new SendOrPostCallback(this.OnRegisterOperationCompleted);
            }
            this.InvokeAsync("Register", new object[] {deviceId, key}, this.RegisterOperationCompleted, userState);
        }
        private void OnRegisterOperationCompleted(object arg) {
            if ((this.RegisterCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SetState(string deviceId, uint state) {
            // state is a uint and is written as xs:unsignedInt. Values from 0 to 4294967295 can be
            // sent, and a negative value cannot be expressed at all.
            object[] results = this.Invoke("SetState", new object[] {deviceId, state});
            return ((bool)(results[0]));
        }
        public void SetStateAsync(string deviceId, uint state) {
            this.SetStateAsync(deviceId, state, null);
        }
        public void SetStateAsync(string deviceId, uint state, object userState) {
            if ((this.SetStateOperationCompleted == null)) {
                this.SetStateOperationCompleted = new SendOrPostCallback(this.OnSetStateOperationCompleted);
            }
            this.InvokeAsync("SetState", new object[] {deviceId, state}, this.SetStateOperationCompleted, userState);
        }
        private void OnSetStateOperationCompleted(object arg) {
            if ((this.SetStateCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SetStateCompleted(this, new SetStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SetPlayerState(string values) {
            // SetPlayerState takes a single string named values and no deviceId. Whatever the
            // string holds is sent as one element, unparsed.
            object[] results = this.Invoke("SetPlayerState", new object[] {values});
            return ((bool)(results[0]));
        }
        public void SetPlayerStateAsync(string values) {
            this.SetPlayerStateAsync(values, null);
        }
        public void SetPlayerStateAsync(string values, object userState) {
            if ((this.SetPlayerStateOperationCompleted == null)) {
                this.SetPlayerStateOperationCompleted = new SendOrPostCallback(this.OnSetPlayerStateOperationCompleted);
            }
            this.InvokeAsync("SetPlayerState", new object[] {values}, this.SetPlayerStateOperationCompleted, userState);
        }
        private void OnSetPlayerStateOperationCompleted(object arg) {
            if ((this.SetPlayerStateCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SetPlayerStateCompleted(this, new SetPlayerStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void ResetPlayerStatus() {
            // ResetPlayerStatus returns void, so the results array from Invoke is not read. A
            // fault still surfaces as an exception from Invoke.
            this.Invoke("ResetPlayerStatus", new object[0]);
        }
        public void ResetPlayerStatusAsync() {
            this.ResetPlayerStatusAsync(null);
        }
        public void ResetPlayerStatusAsync(object userState) {
            if ((this.ResetPlayerStatusOperationCompleted == null)) {
                this.ResetPlayerStatusOperationCompleted = new SendOrPostCallback(this.OnResetPlayerStatusOperationCompleted);
            }
            this.InvokeAsync("ResetPlayerStatus", new object[0], this.ResetPlayerStatusOperationCompleted, userState);
        }
        private void OnResetPlayerStatusOperationCompleted(object arg) {
            if ((this.ResetPlayerStatusCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // With no return value there is no typed arguments class. The callback builds
                // AsyncCompletedEventArgs from Error, Cancelled and UserState and leaves Results
                // unused.
                this.ResetPlayerStatusCompleted(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string ExportState() {
            object[] results = this.Invoke("ExportState", new object[0]);
            // ExportState returns its data as one string. The reference cast keeps a null reply
            // null.
            return ((string)(results[0]));
        }
        public void ExportStateAsync() {
            this.ExportStateAsync(null);
        }
        public void ExportStateAsync(object userState) {
            if ((this.ExportStateOperationCompleted == null)) {
                this.ExportStateOperationCompleted = new SendOrPostCallback(this.OnExportStateOperationCompleted);
            }
            this.InvokeAsync("ExportState", new object[0], this.ExportStateOperationCompleted, userState);
        }
        private void OnExportStateOperationCompleted(object arg) {
            if ((this.ExportStateCompleted != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ExportStateCompleted(this, new ExportStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetDownloadInfoByDeviceId(string deviceId) {
            object[] results = this.Invoke("GetDownloadInfoByDeviceId", new object[] {deviceId});
            // The download information comes back as one string for deviceId. Nothing in this
            // proxy parses it.
            return ((string)(results[0]));
        }
        public void GetDownloadInfoByDeviceIdAsync(string deviceId) {
            this.GetDownloadInfoByDeviceIdAsync(deviceId, null);
        }
        public void GetDownloadInfoByDeviceIdAsync(string deviceId, object userState) {
            if ((this.GetDownloadInfoByDeviceIdOperationCompleted == null)) {
                this.GetDownloadInfoByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnGetDownloadInfoByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("GetDownloadInfoByDeviceId", new object[] {deviceId}, this.GetDownloadInfoByDeviceIdOperationCompleted, userState);
        }
        private void OnGetDownloadInfoByDeviceIdOperationCompleted(object arg) {
            // From here on, the callbacks test and invoke the private
            // GetDownloadInfoByDeviceIdCompletedHandlers field rather than an event. They behave
            // like the event-based callbacks above, so a null field discards the result.
            if ((this.GetDownloadInfoByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // The field is invoked as a delegate with this proxy as sender. Every handler
                // combined into it runs in order with the same arguments.
                this.GetDownloadInfoByDeviceIdCompletedHandlers(this, new GetDownloadInfoByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int GetScreenStateByDeviceId(string deviceId) {
            object[] results = this.Invoke("GetScreenStateByDeviceId", new object[] {deviceId});
            // GetScreenStateByDeviceId returns an int, the type SetScreenStateByDeviceId takes as
            // screenState. The value is passed through without range checks here.
            return ((int)(results[0]));
        }
        public void GetScreenStateByDeviceIdAsync(string deviceId) {
            this.GetScreenStateByDeviceIdAsync(deviceId, null);
        }
        public void GetScreenStateByDeviceIdAsync(string deviceId, object userState) {
            if ((this.GetScreenStateByDeviceIdOperationCompleted == null)) {
                this.GetScreenStateByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnGetScreenStateByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("GetScreenStateByDeviceId", new object[] {deviceId}, this.GetScreenStateByDeviceIdOperationCompleted, userState);
        }
        private void OnGetScreenStateByDeviceIdOperationCompleted(object arg) {
            if ((this.GetScreenStateByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetScreenStateByDeviceIdCompletedHandlers(this, new GetScreenStateByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetDeviceTimeByDeviceId(string deviceId) {
            object[] results = this.Invoke("GetDeviceTimeByDeviceId", new object[] {deviceId});
            // The device time comes back as a string, not a DateTime, so no parsing or time zone
            // conversion happens in this proxy.
            return ((string)(results[0]));
        }
        public void GetDeviceTimeByDeviceIdAsync(string deviceId) {
            this.GetDeviceTimeByDeviceIdAsync(deviceId, null);
        }
        public void GetDeviceTimeByDeviceIdAsync(string deviceId, object userState) {
            if ((this.GetDeviceTimeByDeviceIdOperationCompleted == null)) {
                this.GetDeviceTimeByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnGetDeviceTimeByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("GetDeviceTimeByDeviceId", new object[] {deviceId}, this.GetDeviceTimeByDeviceIdOperationCompleted, userState);
        }
        private void OnGetDeviceTimeByDeviceIdOperationCompleted(object arg) {
            if ((this.GetDeviceTimeByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetDeviceTimeByDeviceIdCompletedHandlers(this, new GetDeviceTimeByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] GetLogListByDeviceId(string deviceId, string type, DateTime start, DateTime end) {
            // start and end are written as xs:dateTime, so each value's DateTimeKind decides
            // whether a zone offset is sent. The array order deviceId, type, start, end must match
            // the parameters.
            object[] results = this.Invoke("GetLogListByDeviceId", new object[] {deviceId, type, start, end});
            return ((string[])(results[0]));
        }
        public void GetLogListByDeviceIdAsync(string deviceId, string type, DateTime start, DateTime end) {
            this.GetLogListByDeviceIdAsync(deviceId, type, start, end, null);
        }
        public void GetLogListByDeviceIdAsync(string deviceId, string type, DateTime start, DateTime end, object userState) {
            if ((this.GetLogListByDeviceIdOperationCompleted == null)) {
                this.GetLogListByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnGetLogListByDeviceIdOperationCompleted);
            }
            // GetLogListByDeviceIdAsync passes the same four values. A userState such as the
            // deviceId lets several log requests be pending at once and be matched in the handler.
            this.InvokeAsync("GetLogListByDeviceId", new object[] {deviceId, type, start, end}, this.GetLogListByDeviceIdOperationCompleted, userState);
        }
        private void OnGetLogListByDeviceIdOperationCompleted(object arg) {
            if ((this.GetLogListByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetLogListByDeviceIdCompletedHandlers(this, new GetLogListByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] GetDebugsByDeviceId(string deviceId, DateTime start, string[] filenames) {
            // filenames is sent as an array of string elements after deviceId and start. A null
            // array is handed to the serializer as it is.
            object[] results = this.Invoke("GetDebugsByDeviceId", new object[] {deviceId, start, filenames});
            return ((string[])(results[0]));
        }
        public void GetDebugsByDeviceIdAsync(string deviceId, DateTime start, string[] filenames) {
            this.GetDebugsByDeviceIdAsync(deviceId, start, filenames, null);
        }
        public void GetDebugsByDeviceIdAsync(string deviceId, DateTime start, string[] filenames, object userState) {
            if ((this.GetDebugsByDeviceIdOperationCompleted == null)) {
                this.GetDebugsByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnGetDebugsByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("GetDebugsByDeviceId", new object[] {deviceId, start, filenames}, this.GetDebugsByDeviceIdOperationCompleted, userState);
        }
        private void OnGetDebugsByDeviceIdOperationCompleted(object arg) {
            if ((this.GetDebugsByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetDebugsByDeviceIdCompletedHandlers(this, new GetDebugsByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void ClearDebugAndErrorLogs(string deviceId) {
            // ClearDebugAndErrorLogs returns nothing, so Invoke's reply is ignored. The only sign
            // of failure is the exception Invoke throws.
            this.Invoke("ClearDebugAndErrorLogs", new object[] {deviceId});
        }
        public void ClearDebugAndErrorLogsAsync(string deviceId) {
            this.ClearDebugAndErrorLogsAsync(deviceId, null);
        }
        public void ClearDebugAndErrorLogsAsync(string deviceId, object userState) {
            if ((this.ClearDebugAndErrorLogsOperationCompleted == null)) {
                this.ClearDebugAndErrorLogsOperationCompleted = new SendOrPostCallback(this.OnClearDebugAndErrorLogsOperationCompleted);
            }
            this.InvokeAsync("ClearDebugAndErrorLogs", new object[] {deviceId}, this.ClearDebugAndErrorLogsOperationCompleted, userState);
        }
        private void OnClearDebugAndErrorLogsOperationCompleted(object arg) {
            if ((this.ClearDebugAndErrorLogsCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // No result exists, so the handler field gets AsyncCompletedEventArgs with Error,
                // Cancelled and UserState only.
                this.ClearDebugAndErrorLogsCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool DebugByDeviceId(string deviceId, string item, string content) {
            // DebugByDeviceId sends deviceId, item and content as three strings in that order and
            // returns the service's bool.
            object[] results = this.Invoke("DebugByDeviceId", new object[] {deviceId, item, content});
            return ((bool)(results[0]));
        }
        public void DebugByDeviceIdAsync(string deviceId, string item, string content) {
            this.DebugByDeviceIdAsync(deviceId, item, content, null);
        }
        public void DebugByDeviceIdAsync(string deviceId, string item, string content, object userState) {
            if ((this.DebugByDeviceIdOperationCompleted == null)) {
                this.DebugByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnDebugByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("DebugByDeviceId", new object[] {deviceId, item, content}, this.DebugByDeviceIdOperationCompleted, userState);
        }
        private void OnDebugByDeviceIdOperationCompleted(object arg) {
            if ((this.DebugByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DebugByDeviceIdCompletedHandlers(this, new DebugByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdatePasswordByDeviceId(string deviceId, string password) {
            // deviceId and password are sent as two strings in that order, in the request body as
            // given. The bool reply is passed back unchanged.
            object[] results = this.Invoke("UpdatePasswordByDeviceId", new object[] {deviceId, password});
            return ((bool)(results[0]));
        }
        public void UpdatePasswordByDeviceIdAsync(string deviceId, string password) {
            this.UpdatePasswordByDeviceIdAsync(deviceId, password, null);
        }
        public void UpdatePasswordByDeviceIdAsync(string deviceId, string password, object userState) {
            if ((this.UpdatePasswordByDeviceIdOperationCompleted == null)) {
                this.UpdatePasswordByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnUpdatePasswordByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("UpdatePasswordByDeviceId", new object[] {deviceId, password}, this.UpdatePasswordByDeviceIdOperationCompleted, userState);
        }
        private void OnUpdatePasswordByDeviceIdOperationCompleted(object arg) {
            if ((this.UpdatePasswordByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdatePasswordByDeviceIdCompletedHandlers(this, new UpdatePasswordByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SetScreenStateByDeviceId(string deviceId, int screenState) {
            // screenState is an int sent after deviceId. SetScreenStateByDeviceId("A1", 1) sends
            // deviceId "A1" and screenState 1.
            object[] results = this.Invoke("SetScreenStateByDeviceId", new object[] {deviceId, screenState});
            return ((bool)(results[0]));
        }
        public void SetScreenStateByDeviceIdAsync(string deviceId, int screenState) {
            this.SetScreenStateByDeviceIdAsync(deviceId, screenState, null);
        }
        public void SetScreenStateByDeviceIdAsync(string deviceId, int screenState, object userState) {
            if ((this.SetScreenStateByDeviceIdOperationCompleted == null)) {
                this.SetScreenStateByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnSetScreenStateByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("SetScreenStateByDeviceId", new object[] {deviceId, screenState}, this.SetScreenStateByDeviceIdOperationCompleted, userState);
        }
        private void OnSetScreenStateByDeviceIdOperationCompleted(object arg) {
            if ((this.SetScreenStateByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SetScreenStateByDeviceIdCompletedHandlers(this, new SetScreenStateByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void UpdateOnlinePlayersState(string[] onlinePlayers) {
            // onlinePlayers is a string array sent as one parameter. The method is void, so the
            // call reports only through exceptions.
            this.Invoke("UpdateOnlinePlayersState", new object[] {onlinePlayers});
        }
        public void UpdateOnlinePlayersStateAsync(string[] onlinePlayers) {
            this.UpdateOnlinePlayersStateAsync(onlinePlayers, null);
        }
        public void UpdateOnlinePlayersStateAsync(string[] onlinePlayers, object userState) {
            if ((this.UpdateOnlinePlayersStateOperationCompleted == null)) {
                this.UpdateOnlinePlayersStateOperationCompleted = new SendOrPostCallback(this.OnUpdateOnlinePlayersStateOperationCompleted);
            }
            this.InvokeAsync("UpdateOnlinePlayersState", new object[] {onlinePlayers}, this.UpdateOnlinePlayersStateOperationCompleted, userState);
        }
        private void OnUpdateOnlinePlayersStateOperationCompleted(object arg) {
            if ((this.UpdateOnlinePlayersStateCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateOnlinePlayersStateCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string queue_Send(string deviceId, string number, string window, string business) {
            // queue_Send passes four strings in the order deviceId, number, window, business. The
            // string reply is returned unparsed.
            object[] results = this.Invoke("queue_Send", new object[] {deviceId, number, window, business});
            return ((string)(results[0]));
        }
        public void queue_SendAsync(string deviceId, string number, string window, string business) {
            this.queue_SendAsync(deviceId, number, window, business, null);
        }
        public void queue_SendAsync(string deviceId, string number, string window, string business, object userState) {
            if ((this.queue_SendOperationCompleted == null)) {
                this.queue_SendOperationCompleted = new SendOrPostCallback(this.Onqueue_SendOperationCompleted);
            }
            this.InvokeAsync("queue_Send", new object[] {deviceId, number, window, business}, this.queue_SendOperationCompleted, userState);
        }
        private void Onqueue_SendOperationCompleted(object arg) {
            if ((this.queue_SendCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.queue_SendCompletedHandlers(this, new queue_SendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string queue_Send2(string deviceId, string number, string window, string business, int businessCount, int allCount) {
            // queue_Send2 adds two ints after the four strings of queue_Send. queue_Send2("A1",
            // "105", "3", "B", 4, 20) sends businessCount 4 then allCount 20. The two ints are
            // easy to swap without any error here.
            object[] results = this.Invoke("queue_Send2", new object[] {deviceId, number, window, business, businessCount, allCount});
            return ((string)(results[0]));
        }
        public void queue_Send2Async(string deviceId, string number, string window, string business, int businessCount, int allCount) {
            this.queue_Send2Async(deviceId, number, window, business, businessCount, allCount, null);
        }
        public void queue_Send2Async(string deviceId, string number, string window, string business, int businessCount, int allCount, object userState) {
            if ((this.queue_Send2OperationCompleted == null)) {
                this.queue_Send2OperationCompleted = new SendOrPostCallback(this.Onqueue_Send2OperationCompleted);
            }
            this.InvokeAsync("queue_Send2", new object[] {deviceId, number, window, business, businessCount, allCount}, this.queue_Send2OperationCompleted, userState);
        }
        private void Onqueue_Send2OperationCompleted(object arg) {
            if ((this.queue_Send2CompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.queue_Send2CompletedHandlers(this, new queue_Send2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // QueueDAO.FindUnSend then SetSendState; Reference.cs has no queue model, so each call comes as a
        // ResponseModel: First Number, Second Window, Third Business, Fourth BusinessCount, Fifth
        // AllCount.
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ResponseModel[] queue_SendMessage(string deviceId) {
            // Only deviceId is sent. The ResponseModel array comes back through a reference cast,
            // so it can be null as well as empty.
            object[] results = this.Invoke("queue_SendMessage", new object[] {deviceId});
            return ((ResponseModel[])(results[0]));
        }
        public void queue_SendMessageAsync(string deviceId) {
            this.queue_SendMessageAsync(deviceId, null);
        }
        public void queue_SendMessageAsync(string deviceId, object userState) {
            if ((this.queue_SendMessageOperationCompleted == null)) {
                this.queue_SendMessageOperationCompleted = new SendOrPostCallback(this.Onqueue_SendMessageOperationCompleted);
            }
            this.InvokeAsync("queue_SendMessage", new object[] {deviceId}, this.queue_SendMessageOperationCompleted, userState);
        }
        private void Onqueue_SendMessageOperationCompleted(object arg) {
            if ((this.queue_SendMessageCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // queue_SendMessageCompletedEventArgs wraps the same Results array. An async
                // caller reads the ResponseModel array from it instead of from a return value.
                this.queue_SendMessageCompletedHandlers(this, new queue_SendMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool queue_DeleteNoMessage(string id) {
            // queue_DeleteNoMessage takes one id string. queue_DeleteNoMessage2 below sends
            // several ids in one request as a string array.
            object[] results = this.Invoke("queue_DeleteNoMessage", new object[] {id});
            return ((bool)(results[0]));
        }
        public void queue_DeleteNoMessageAsync(string id) {
            this.queue_DeleteNoMessageAsync(id, null);
        }
        public void queue_DeleteNoMessageAsync(string id, object userState) {
            if ((this.queue_DeleteNoMessageOperationCompleted == null)) {
                this.queue_DeleteNoMessageOperationCompleted = new SendOrPostCallback(this.Onqueue_DeleteNoMessageOperationCompleted);
            }
            this.InvokeAsync("queue_DeleteNoMessage", new object[] {id}, this.queue_DeleteNoMessageOperationCompleted, userState);
        }
        private void Onqueue_DeleteNoMessageOperationCompleted(object arg) {
            if ((this.queue_DeleteNoMessageCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.queue_DeleteNoMessageCompletedHandlers(this, new queue_DeleteNoMessageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool queue_DeleteNoMessage2(string[] ids) {
            // ids goes out as one array parameter. The whole list is sent in a single request and
            // answered with a single bool.
            object[] results = this.Invoke("queue_DeleteNoMessage2", new object[] {ids});
            return ((bool)(results[0]));
        }
        public void queue_DeleteNoMessage2Async(string[] ids) {
            this.queue_DeleteNoMessage2Async(ids, null);
        }
        public void queue_DeleteNoMessage2Async(string[] ids, object userState) {
            if ((this.queue_DeleteNoMessage2OperationCompleted == null)) {
                this.queue_DeleteNoMessage2OperationCompleted = new SendOrPostCallback(this.Onqueue_DeleteNoMessage2OperationCompleted);
            }
            this.InvokeAsync("queue_DeleteNoMessage2", new object[] {ids}, this.queue_DeleteNoMessage2OperationCompleted, userState);
        }
        private void Onqueue_DeleteNoMessage2OperationCompleted(object arg) {
            if ((this.queue_DeleteNoMessage2CompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.queue_DeleteNoMessage2CompletedHandlers(this, new queue_DeleteNoMessage2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ProgramSendModel[] FindSendsByDeviceId(string deviceId) {
            // Returns the ProgramSendModel array for deviceId. Each element has the type that
            // LEDSend takes as its send argument.
            object[] results = this.Invoke("FindSendsByDeviceId", new object[] {deviceId});
            return ((ProgramSendModel[])(results[0]));
        }
        public void FindSendsByDeviceIdAsync(string deviceId) {
            this.FindSendsByDeviceIdAsync(deviceId, null);
        }
        public void FindSendsByDeviceIdAsync(string deviceId, object userState) {
            if ((this.FindSendsByDeviceIdOperationCompleted == null)) {
                this.FindSendsByDeviceIdOperationCompleted = new SendOrPostCallback(this.OnFindSendsByDeviceIdOperationCompleted);
            }
            this.InvokeAsync("FindSendsByDeviceId", new object[] {deviceId}, this.FindSendsByDeviceIdOperationCompleted, userState);
        }
        private void OnFindSendsByDeviceIdOperationCompleted(object arg) {
            if ((this.FindSendsByDeviceIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindSendsByDeviceIdCompletedHandlers(this, new FindSendsByDeviceIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateSendState(string id, string sendState) {
            // id and sendState are both strings, in that order. Nothing here checks sendState
            // against any set of values.
            object[] results = this.Invoke("UpdateSendState", new object[] {id, sendState});
            return ((bool)(results[0]));
        }
        public void UpdateSendStateAsync(string id, string sendState) {
            this.UpdateSendStateAsync(id, sendState, null);
        }
        public void UpdateSendStateAsync(string id, string sendState, object userState) {
            if ((this.UpdateSendStateOperationCompleted == null)) {
                this.UpdateSendStateOperationCompleted = new SendOrPostCallback(this.OnUpdateSendStateOperationCompleted);
            }
            this.InvokeAsync("UpdateSendState", new object[] {id, sendState}, this.UpdateSendStateOperationCompleted, userState);
        }
        private void OnUpdateSendStateOperationCompleted(object arg) {
            if ((this.UpdateSendStateCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateSendStateCompletedHandlers(this, new UpdateSendStateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string LEDSend(ProgramSendModel send) {
            // send is one ProgramSendModel written by XmlSerializer. The string reply is returned
            // without interpretation.
            object[] results = this.Invoke("LEDSend", new object[] {send});
            return ((string)(results[0]));
        }
        public void LEDSendAsync(ProgramSendModel send) {
            this.LEDSendAsync(send, null);
        }
        public void LEDSendAsync(ProgramSendModel send, object userState) {
            if ((this.LEDSendOperationCompleted == null)) {
                this.LEDSendOperationCompleted = new SendOrPostCallback(this.OnLEDSendOperationCompleted);
            }
            this.InvokeAsync("LEDSend", new object[] {send}, this.LEDSendOperationCompleted, userState);
        }
        private void OnLEDSendOperationCompleted(object arg) {
            if ((this.LEDSendCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.LEDSendCompletedHandlers(this, new LEDSendCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string[] GetPlayersOnlineInfo() {
            object[] results = this.Invoke("GetPlayersOnlineInfo", new object[0]);
            // GetPlayersOnlineInfo sends no arguments and returns a string array. The cast lets a
            // null array through.
            return ((string[])(results[0]));
        }
        public void GetPlayersOnlineInfoAsync() {
            this.GetPlayersOnlineInfoAsync(null);
        }
        public void GetPlayersOnlineInfoAsync(object userState) {
            if ((this.GetPlayersOnlineInfoOperationCompleted == null)) {
                this.GetPlayersOnlineInfoOperationCompleted = new SendOrPostCallback(this.OnGetPlayersOnlineInfoOperationCompleted);
            }
            this.InvokeAsync("GetPlayersOnlineInfo", new object[0], this.GetPlayersOnlineInfoOperationCompleted, userState);
        }
        private void OnGetPlayersOnlineInfoOperationCompleted(object arg) {
            if ((this.GetPlayersOnlineInfoCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetPlayersOnlineInfoCompletedHandlers(this, new GetPlayersOnlineInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SaveBankCollect(SWDataTableModel table) {
            // table is one SWDataTableModel. SaveBankCollect_Mode sends the same model followed by
            // a mode string, and GetBankCollect returns an SWDataTableModel for a mode.
            object[] results = this.Invoke("SaveBankCollect", new object[] {table});
            return ((bool)(results[0]));
        }
        public void SaveBankCollectAsync(SWDataTableModel table) {
            this.SaveBankCollectAsync(table, null);
        }
        public void SaveBankCollectAsync(SWDataTableModel table, object userState) {
            if ((this.SaveBankCollectOperationCompleted == null)) {
                this.SaveBankCollectOperationCompleted = new SendOrPostCallback(this.OnSaveBankCollectOperationCompleted);
            }
            this.InvokeAsync("SaveBankCollect", new object[] {table}, this.SaveBankCollectOperationCompleted, userState);
        }
        private void OnSaveBankCollectOperationCompleted(object arg) {
            if ((this.SaveBankCollectCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SaveBankCollectCompletedHandlers(this, new SaveBankCollectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SaveBankCollect_Mode(SWDataTableModel table, string mode) {
            // The argument array order is table then mode, matching the parameters. The bool reply
            // is unboxed from results[0].
            object[] results = this.Invoke("SaveBankCollect_Mode", new object[] {table, mode});
            return ((bool)(results[0]));
        }
        public void SaveBankCollect_ModeAsync(SWDataTableModel table, string mode) {
            this.SaveBankCollect_ModeAsync(table, mode, null);
        }
        public void SaveBankCollect_ModeAsync(SWDataTableModel table, string mode, object userState) {
            if ((this.SaveBankCollect_ModeOperationCompleted == null)) {
                this.SaveBankCollect_ModeOperationCompleted = new SendOrPostCallback(this.OnSaveBankCollect_ModeOperationCompleted);
            }
            this.InvokeAsync("SaveBankCollect_Mode", new object[] {table, mode}, this.SaveBankCollect_ModeOperationCompleted, userState);
        }
        private void OnSaveBankCollect_ModeOperationCompleted(object arg) {
            if ((this.SaveBankCollect_ModeCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SaveBankCollect_ModeCompletedHandlers(this, new SaveBankCollect_ModeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public SWDataTableModel GetBankCollect(string mode) {
            object[] results = this.Invoke("GetBankCollect", new object[] {mode});
            // If the reply holds no SWDataTableModel, the reference cast yields null instead of
            // throwing.
            return ((SWDataTableModel)(results[0]));
        }
        public void GetBankCollectAsync(string mode) {
            this.GetBankCollectAsync(mode, null);
        }
        public void GetBankCollectAsync(string mode, object userState) {
            if ((this.GetBankCollectOperationCompleted == null)) {
                this.GetBankCollectOperationCompleted = new SendOrPostCallback(this.OnGetBankCollectOperationCompleted);
            }
            this.InvokeAsync("GetBankCollect", new object[] {mode}, this.GetBankCollectOperationCompleted, userState);
        }
        private void OnGetBankCollectOperationCompleted(object arg) {
            if ((this.GetBankCollectCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetBankCollectCompletedHandlers(this, new GetBankCollectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RssModel[] LoadAll() {
            object[] results = this.Invoke("LoadAll", new object[0]);
            // LoadAll returns an RssModel array. UpdateRssValue sends one RssModel, and
            // UpdateRssValueList sends an array of them in a single request.
            return ((RssModel[])(results[0]));
        }
        public void LoadAllAsync() {
            this.LoadAllAsync(null);
        }
        public void LoadAllAsync(object userState) {
            if ((this.LoadAllOperationCompleted == null)) {
                this.LoadAllOperationCompleted = new SendOrPostCallback(this.OnLoadAllOperationCompleted);
            }
            this.InvokeAsync("LoadAll", new object[0], this.LoadAllOperationCompleted, userState);
        }
        private void OnLoadAllOperationCompleted(object arg) {
            if ((this.LoadAllCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.LoadAllCompletedHandlers(this, new LoadAllCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateRssValue(RssModel model) {
            // model is written from the public members of RssModel. The object is not updated from
            // the reply.
            object[] results = this.Invoke("UpdateRssValue", new object[] {model});
            return ((bool)(results[0]));
        }
        public void UpdateRssValueAsync(RssModel model) {
            this.UpdateRssValueAsync(model, null);
        }
        public void UpdateRssValueAsync(RssModel model, object userState) {
            if ((this.UpdateRssValueOperationCompleted == null)) {
                this.UpdateRssValueOperationCompleted = new SendOrPostCallback(this.OnUpdateRssValueOperationCompleted);
            }
            this.InvokeAsync("UpdateRssValue", new object[] {model}, this.UpdateRssValueOperationCompleted, userState);
        }
        private void OnUpdateRssValueOperationCompleted(object arg) {
            if ((this.UpdateRssValueCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateRssValueCompletedHandlers(this, new UpdateRssValueCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdateRssValueList(RssModel[] models) {
            // models travels as one array parameter, so the whole list takes one round trip and
            // yields one bool.
            object[] results = this.Invoke("UpdateRssValueList", new object[] {models});
            return ((bool)(results[0]));
        }
        public void UpdateRssValueListAsync(RssModel[] models) {
            this.UpdateRssValueListAsync(models, null);
        }
        public void UpdateRssValueListAsync(RssModel[] models, object userState) {
            if ((this.UpdateRssValueListOperationCompleted == null)) {
                this.UpdateRssValueListOperationCompleted = new SendOrPostCallback(this.OnUpdateRssValueListOperationCompleted);
            }
            this.InvokeAsync("UpdateRssValueList", new object[] {models}, this.UpdateRssValueListOperationCompleted, userState);
        }
        private void OnUpdateRssValueListOperationCompleted(object arg) {
            if ((this.UpdateRssValueListCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.UpdateRssValueListCompletedHandlers(this, new UpdateRssValueListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public AreaModel[] FindAreaList() {
            object[] results = this.Invoke("FindAreaList", new object[0]);
            // FindAreaList sends no argument and returns a new AreaModel array from the reply,
            // which may be null.
            return ((AreaModel[])(results[0]));
        }
        public void FindAreaListAsync() {
            this.FindAreaListAsync(null);
        }
        public void FindAreaListAsync(object userState) {
            if ((this.FindAreaListOperationCompleted == null)) {
                this.FindAreaListOperationCompleted = new SendOrPostCallback(this.OnFindAreaListOperationCompleted);
            }
            this.InvokeAsync("FindAreaList", new object[0], this.FindAreaListOperationCompleted, userState);
        }
        private void OnFindAreaListOperationCompleted(object arg) {
            if ((this.FindAreaListCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindAreaListCompletedHandlers(this, new FindAreaListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SaveWeather(CurrentWeatherModel model) {
            // SaveWeather sends one CurrentWeatherModel. SaveWeatherList below sends an array of
            // WeatherModel, a different type, so the two are not interchangeable.
            object[] results = this.Invoke("SaveWeather", new object[] {model});
            return ((bool)(results[0]));
        }
        public void SaveWeatherAsync(CurrentWeatherModel model) {
            this.SaveWeatherAsync(model, null);
        }
        public void SaveWeatherAsync(CurrentWeatherModel model, object userState) {
            if ((this.SaveWeatherOperationCompleted == null)) {
                this.SaveWeatherOperationCompleted = new SendOrPostCallback(this.OnSaveWeatherOperationCompleted);
            }
            this.InvokeAsync("SaveWeather", new object[] {model}, this.SaveWeatherOperationCompleted, userState);
        }
        private void OnSaveWeatherOperationCompleted(object arg) {
            if ((this.SaveWeatherCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SaveWeatherCompletedHandlers(this, new SaveWeatherCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CurrentWeatherModel[] GetCurrentWeatherList() {
            object[] results = this.Invoke("GetCurrentWeatherList", new object[0]);
            // GetCurrentWeatherList takes no filter. GetCurrentWeatherListByCityIds below narrows
            // the request by an array of city ids.
            return ((CurrentWeatherModel[])(results[0]));
        }
        public void GetCurrentWeatherListAsync() {
            this.GetCurrentWeatherListAsync(null);
        }
        public void GetCurrentWeatherListAsync(object userState) {
            if ((this.GetCurrentWeatherListOperationCompleted == null)) {
                this.GetCurrentWeatherListOperationCompleted = new SendOrPostCallback(this.OnGetCurrentWeatherListOperationCompleted);
            }
            this.InvokeAsync("GetCurrentWeatherList", new object[0], this.GetCurrentWeatherListOperationCompleted, userState);
        }
        private void OnGetCurrentWeatherListOperationCompleted(object arg) {
            if ((this.GetCurrentWeatherListCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetCurrentWeatherListCompletedHandlers(this, new GetCurrentWeatherListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CurrentWeatherModel[] GetCurrentWeatherListByCityIds(string[] cityIds) {
            object[] results = this.Invoke("GetCurrentWeatherListByCityIds", new object[] {cityIds});
            // cityIds is sent as one string array. An empty array and a null array are both passed
            // to the serializer as they are.
            return ((CurrentWeatherModel[])(results[0]));
        }
        public void GetCurrentWeatherListByCityIdsAsync(string[] cityIds) {
            this.GetCurrentWeatherListByCityIdsAsync(cityIds, null);
        }
        public void GetCurrentWeatherListByCityIdsAsync(string[] cityIds, object userState) {
            if ((this.GetCurrentWeatherListByCityIdsOperationCompleted == null)) {
                this.GetCurrentWeatherListByCityIdsOperationCompleted = new SendOrPostCallback(this.OnGetCurrentWeatherListByCityIdsOperationCompleted);
            }
            this.InvokeAsync("GetCurrentWeatherListByCityIds", new object[] {cityIds}, this.GetCurrentWeatherListByCityIdsOperationCompleted, userState);
        }
        private void OnGetCurrentWeatherListByCityIdsOperationCompleted(object arg) {
            if ((this.GetCurrentWeatherListByCityIdsCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetCurrentWeatherListByCityIdsCompletedHandlers(this, new GetCurrentWeatherListByCityIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public CurrentWeatherModel FindCurrentWeatherByCityId(string cityId, string deviceId) {
            // cityId comes before deviceId in the array, matching the parameter order. The single
            // CurrentWeatherModel reply may be null.
            object[] results = this.Invoke("FindCurrentWeatherByCityId", new object[] {cityId, deviceId});
            return ((CurrentWeatherModel)(results[0]));
        }
        public void FindCurrentWeatherByCityIdAsync(string cityId, string deviceId) {
            this.FindCurrentWeatherByCityIdAsync(cityId, deviceId, null);
        }
        public void FindCurrentWeatherByCityIdAsync(string cityId, string deviceId, object userState) {
            if ((this.FindCurrentWeatherByCityIdOperationCompleted == null)) {
                this.FindCurrentWeatherByCityIdOperationCompleted = new SendOrPostCallback(this.OnFindCurrentWeatherByCityIdOperationCompleted);
            }
            this.InvokeAsync("FindCurrentWeatherByCityId", new object[] {cityId, deviceId}, this.FindCurrentWeatherByCityIdOperationCompleted, userState);
        }
        private void OnFindCurrentWeatherByCityIdOperationCompleted(object arg) {
            if ((this.FindCurrentWeatherByCityIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindCurrentWeatherByCityIdCompletedHandlers(this, new FindCurrentWeatherByCityIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DateTime FindIssueTimeByCityId(string cityId) {
            object[] results = this.Invoke("FindIssueTimeByCityId", new object[] {cityId});
            // The reply is unboxed as DateTime, a value type, so the result cannot be null. The
            // cast needs a boxed DateTime in results[0].
            return ((DateTime)(results[0]));
        }
        public void FindIssueTimeByCityIdAsync(string cityId) {
            this.FindIssueTimeByCityIdAsync(cityId, null);
        }
        public void FindIssueTimeByCityIdAsync(string cityId, object userState) {
            if ((this.FindIssueTimeByCityIdOperationCompleted == null)) {
                this.FindIssueTimeByCityIdOperationCompleted = new SendOrPostCallback(this.OnFindIssueTimeByCityIdOperationCompleted);
            }
            this.InvokeAsync("FindIssueTimeByCityId", new object[] {cityId}, this.FindIssueTimeByCityIdOperationCompleted, userState);
        }
        private void OnFindIssueTimeByCityIdOperationCompleted(object arg) {
            if ((this.FindIssueTimeByCityIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindIssueTimeByCityIdCompletedHandlers(this, new FindIssueTimeByCityIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public DateTime FindIssueTimeListByCityId(string cityId) {
            object[] results = this.Invoke("FindIssueTimeListByCityId", new object[] {cityId});
            // FindIssueTimeListByCityId also returns a single DateTime for one cityId, unboxed the
            // same way as in FindIssueTimeByCityId.
            return ((DateTime)(results[0]));
        }
        public void FindIssueTimeListByCityIdAsync(string cityId) {
            this.FindIssueTimeListByCityIdAsync(cityId, null);
        }
        public void FindIssueTimeListByCityIdAsync(string cityId, object userState) {
            if ((this.FindIssueTimeListByCityIdOperationCompleted == null)) {
                this.FindIssueTimeListByCityIdOperationCompleted = new SendOrPostCallback(this.OnFindIssueTimeListByCityIdOperationCompleted);
            }
            this.InvokeAsync("FindIssueTimeListByCityId", new object[] {cityId}, this.FindIssueTimeListByCityIdOperationCompleted, userState);
        }
        private void OnFindIssueTimeListByCityIdOperationCompleted(object arg) {
            if ((this.FindIssueTimeListByCityIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindIssueTimeListByCityIdCompletedHandlers(this, new FindIssueTimeListByCityIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool SaveWeatherList(WeatherModel[] models) {
            object[] results = this.Invoke("SaveWeatherList", new object[] {models});
            // models is an array of WeatherModel sent in one request. One bool comes back for the
            // whole array.
            return ((bool)(results[0]));
        }
        public void SaveWeatherListAsync(WeatherModel[] models) {
            this.SaveWeatherListAsync(models, null);
        }
        public void SaveWeatherListAsync(WeatherModel[] models, object userState) {
            if ((this.SaveWeatherListOperationCompleted == null)) {
                this.SaveWeatherListOperationCompleted = new SendOrPostCallback(this.OnSaveWeatherListOperationCompleted);
            }
            this.InvokeAsync("SaveWeatherList", new object[] {models}, this.SaveWeatherListOperationCompleted, userState);
        }
        private void OnSaveWeatherListOperationCompleted(object arg) {
            if ((this.SaveWeatherListCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SaveWeatherListCompletedHandlers(this, new SaveWeatherListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WeatherModel[] GetWeatherList() {
            object[] results = this.Invoke("GetWeatherList", new object[0]);
            // GetWeatherList returns WeatherModel objects, unlike GetCurrentWeatherList, which
            // returns CurrentWeatherModel objects.
            return ((WeatherModel[])(results[0]));
        }
        public void GetWeatherListAsync() {
            this.GetWeatherListAsync(null);
        }
        public void GetWeatherListAsync(object userState) {
            if ((this.GetWeatherListOperationCompleted == null)) {
                this.GetWeatherListOperationCompleted = new SendOrPostCallback(this.OnGetWeatherListOperationCompleted);
            }
            this.InvokeAsync("GetWeatherList", new object[0], this.GetWeatherListOperationCompleted, userState);
        }
        private void OnGetWeatherListOperationCompleted(object arg) {
            if ((this.GetWeatherListCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetWeatherListCompletedHandlers(this, new GetWeatherListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WeatherModel[] GetWeatherListByCityIds(string[] cityIds) {
            object[] results = this.Invoke("GetWeatherListByCityIds", new object[] {cityIds});
            // This takes the same array-of-city-ids argument as GetCurrentWeatherListByCityIds,
            // but the reply is cast to WeatherModel[].
            return ((WeatherModel[])(results[0]));
        }
        public void GetWeatherListByCityIdsAsync(string[] cityIds) {
            this.GetWeatherListByCityIdsAsync(cityIds, null);
        }
        public void GetWeatherListByCityIdsAsync(string[] cityIds, object userState) {
            if ((this.GetWeatherListByCityIdsOperationCompleted == null)) {
                this.GetWeatherListByCityIdsOperationCompleted = new SendOrPostCallback(this.OnGetWeatherListByCityIdsOperationCompleted);
            }
            this.InvokeAsync("GetWeatherListByCityIds", new object[] {cityIds}, this.GetWeatherListByCityIdsOperationCompleted, userState);
        }
        private void OnGetWeatherListByCityIdsOperationCompleted(object arg) {
            if ((this.GetWeatherListByCityIdsCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.GetWeatherListByCityIdsCompletedHandlers(this, new GetWeatherListByCityIdsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public WeatherModel[] FindWeatherByCityId(string cityId, string deviceId) {
            object[] results = this.Invoke("FindWeatherByCityId", new object[] {cityId, deviceId});
            // FindCurrentWeatherByCityId returns one model, while this returns a WeatherModel
            // array. cityId and deviceId are sent in that order.
            return ((WeatherModel[])(results[0]));
        }
        public void FindWeatherByCityIdAsync(string cityId, string deviceId) {
            this.FindWeatherByCityIdAsync(cityId, deviceId, null);
        }
        public void FindWeatherByCityIdAsync(string cityId, string deviceId, object userState) {
            if ((this.FindWeatherByCityIdOperationCompleted == null)) {
                this.FindWeatherByCityIdOperationCompleted = new SendOrPostCallback(this.OnFindWeatherByCityIdOperationCompleted);
            }
            this.InvokeAsync("FindWeatherByCityId", new object[] {cityId, deviceId}, this.FindWeatherByCityIdOperationCompleted, userState);
        }
        private void OnFindWeatherByCityIdOperationCompleted(object arg) {
            if ((this.FindWeatherByCityIdCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.FindWeatherByCityIdCompletedHandlers(this, new FindWeatherByCityIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void StoreMessage(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            // Seven arguments go out in fixed order: sourceId, targetId, category, type, data,
            // expiredTime, priority. category, type and priority are all ints, so the compiler
            // cannot catch a mix-up among them. data is written as base64Binary, and the method
            // returns nothing.
            this.Invoke("StoreMessage", new object[] {sourceId, targetId, category, type, data, expiredTime, priority});
        }
        public void StoreMessageAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            this.StoreMessageAsync(sourceId, targetId, category, type, data, expiredTime, priority, null);
        }
        public void StoreMessageAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority, object userState) {
            if ((this.StoreMessageOperationCompleted == null)) {
                this.StoreMessageOperationCompleted = new SendOrPostCallback(this.OnStoreMessageOperationCompleted);
            }
            // StoreMessageAsync sends the same seven values and reports through
            // StoreMessageCompletedHandlers with no result. A userState such as the targetId
            // identifies which store finished.
            this.InvokeAsync("StoreMessage", new object[] {sourceId, targetId, category, type, data, expiredTime, priority}, this.StoreMessageOperationCompleted, userState);
        }
        private void OnStoreMessageOperationCompleted(object arg) {
            if ((this.StoreMessageCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.StoreMessageCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void StoreMessageWithCTCheck(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            // StoreMessageWithCTCheck has exactly the argument list of StoreMessage. Only the
            // operation name given to Invoke differs.
            this.Invoke("StoreMessageWithCTCheck", new object[] {sourceId, targetId, category, type, data, expiredTime, priority});
        }
        public void StoreMessageWithCTCheckAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            this.StoreMessageWithCTCheckAsync(sourceId, targetId, category, type, data, expiredTime, priority, null);
        }
        public void StoreMessageWithCTCheckAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority, object userState) {
            if ((this.StoreMessageWithCTCheckOperationCompleted == null)) {
                this.StoreMessageWithCTCheckOperationCompleted = new SendOrPostCallback(this.OnStoreMessageWithCTCheckOperationCompleted);
            }
            this.InvokeAsync("StoreMessageWithCTCheck", new object[] {sourceId, targetId, category, type, data, expiredTime, priority}, this.StoreMessageWithCTCheckOperationCompleted, userState);
        }
        private void OnStoreMessageWithCTCheckOperationCompleted(object arg) {
            if ((this.StoreMessageWithCTCheckCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.StoreMessageWithCTCheckCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void StoreMessageWithCCheck(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            // StoreMessageWithCCheck also shares StoreMessage's seven arguments. Choosing among
            // the three stores is only a matter of which method is called.
            this.Invoke("StoreMessageWithCCheck", new object[] {sourceId, targetId, category, type, data, expiredTime, priority});
        }
        public void StoreMessageWithCCheckAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority) {
            this.StoreMessageWithCCheckAsync(sourceId, targetId, category, type, data, expiredTime, priority, null);
        }
        public void StoreMessageWithCCheckAsync(string sourceId, string targetId, int category, int type, byte[] data, DateTime expiredTime, int priority, object userState) {
            if ((this.StoreMessageWithCCheckOperationCompleted == null)) {
                this.StoreMessageWithCCheckOperationCompleted = new SendOrPostCallback(this.OnStoreMessageWithCCheckOperationCompleted);
            }
            this.InvokeAsync("StoreMessageWithCCheck", new object[] {sourceId, targetId, category, type, data, expiredTime, priority}, this.StoreMessageWithCCheckOperationCompleted, userState);
        }
        private void OnStoreMessageWithCCheckOperationCompleted(object arg) {
            if ((this.StoreMessageWithCCheckCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.StoreMessageWithCCheckCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // MessageDAO.PopMessages; Reference.cs has no message model, so each comes as a ResponseModel:
        // First MessageId, Second TargetId, Third Category, Fourth Type, Fifth Data.
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ResponseModel[] PopMessages(int count) {
            // count is sent as an int. The reply is a ResponseModel array through a reference
            // cast, so it can be null as well as empty.
            object[] results = this.Invoke("PopMessages", new object[] {count});
            return ((ResponseModel[])(results[0]));
        }
        public void PopMessagesAsync(int count) {
            this.PopMessagesAsync(count, null);
        }
        public void PopMessagesAsync(int count, object userState) {
            if ((this.PopMessagesOperationCompleted == null)) {
                this.PopMessagesOperationCompleted = new SendOrPostCallback(this.OnPopMessagesOperationCompleted);
            }
            this.InvokeAsync("PopMessages", new object[] {count}, this.PopMessagesOperationCompleted, userState);
        }
        private void OnPopMessagesOperationCompleted(object arg) {
            if ((this.PopMessagesCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // PopMessagesCompletedEventArgs gets the whole Results array. Its first element is
                // the ResponseModel array the blocking form would return.
                this.PopMessagesCompletedHandlers(this, new PopMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        // MessageDAO.PopMessages of a category, as PopMessages.
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public ResponseModel[] PopCategoryMessages(int count, int category) {
            // count comes first and category second, both ints. PopCategoryMessages(10, 3) sends
            // count 10 and category 3, and a swapped array would compile unnoticed.
            object[] results = this.Invoke("PopCategoryMessages", new object[] {count, category});
            return ((ResponseModel[])(results[0]));
        }
        public void PopCategoryMessagesAsync(int count, int category) {
            this.PopCategoryMessagesAsync(count, category, null);
        }
        public void PopCategoryMessagesAsync(int count, int category, object userState) {
            if ((this.PopCategoryMessagesOperationCompleted == null)) {
                this.PopCategoryMessagesOperationCompleted = new SendOrPostCallback(this.OnPopCategoryMessagesOperationCompleted);
            }
            this.InvokeAsync("PopCategoryMessages", new object[] {count, category}, this.PopCategoryMessagesOperationCompleted, userState);
        }
        private void OnPopCategoryMessagesOperationCompleted(object arg) {
            if ((this.PopCategoryMessagesCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.PopCategoryMessagesCompletedHandlers(this, new PopCategoryMessagesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void DeleteMessage(string messageId) {
            // DeleteMessage sends one messageId and returns nothing. A failure is visible only as
            // an exception from Invoke.
            this.Invoke("DeleteMessage", new object[] {messageId});
        }
        public void DeleteMessageAsync(string messageId) {
            this.DeleteMessageAsync(messageId, null);
        }
        public void DeleteMessageAsync(string messageId, object userState) {
            if ((this.DeleteMessageOperationCompleted == null)) {
                this.DeleteMessageOperationCompleted = new SendOrPostCallback(this.OnDeleteMessageOperationCompleted);
            }
            this.InvokeAsync("DeleteMessage", new object[] {messageId}, this.DeleteMessageOperationCompleted, userState);
        }
        private void OnDeleteMessageOperationCompleted(object arg) {
            if ((this.DeleteMessageCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeleteMessageCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void DelayMessage(string messageId, int seconds) {
            // DelayMessage("m1", 30) sends messageId "m1" and seconds 30. The int is not checked
            // for sign or range here.
            this.Invoke("DelayMessage", new object[] {messageId, seconds});
        }
        public void DelayMessageAsync(string messageId, int seconds) {
            this.DelayMessageAsync(messageId, seconds, null);
        }
        public void DelayMessageAsync(string messageId, int seconds, object userState) {
            if ((this.DelayMessageOperationCompleted == null)) {
                this.DelayMessageOperationCompleted = new SendOrPostCallback(this.OnDelayMessageOperationCompleted);
            }
            this.InvokeAsync("DelayMessage", new object[] {messageId, seconds}, this.DelayMessageOperationCompleted, userState);
        }
        private void OnDelayMessageOperationCompleted(object arg) {
            if ((this.DelayMessageCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DelayMessageCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void DeleteMessages(string[] messageIds) {
            // messageIds is sent as one array, so DeleteMessages sends a whole list in one
            // request, where DeleteMessage sends one id per call.
            this.Invoke("DeleteMessages", new object[] {messageIds});
        }
        public void DeleteMessagesAsync(string[] messageIds) {
            this.DeleteMessagesAsync(messageIds, null);
        }
        public void DeleteMessagesAsync(string[] messageIds, object userState) {
            if ((this.DeleteMessagesOperationCompleted == null)) {
                this.DeleteMessagesOperationCompleted = new SendOrPostCallback(this.OnDeleteMessagesOperationCompleted);
            }
            this.InvokeAsync("DeleteMessages", new object[] {messageIds}, this.DeleteMessagesOperationCompleted, userState);
        }
        private void OnDeleteMessagesOperationCompleted(object arg) {
            if ((this.DeleteMessagesCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.DeleteMessagesCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetMessageState(string messageId, int state) {
            // SetMessageState sends messageId and then state, an int passed as given. The method
            // is void.
            this.Invoke("SetMessageState", new object[] {messageId, state});
        }
        public void SetMessageStateAsync(string messageId, int state) {
            this.SetMessageStateAsync(messageId, state, null);
        }
        public void SetMessageStateAsync(string messageId, int state, object userState) {
            if ((this.SetMessageStateOperationCompleted == null)) {
                this.SetMessageStateOperationCompleted = new SendOrPostCallback(this.OnSetMessageStateOperationCompleted);
            }
            this.InvokeAsync("SetMessageState", new object[] {messageId, state}, this.SetMessageStateOperationCompleted, userState);
        }
        private void OnSetMessageStateOperationCompleted(object arg) {
            if ((this.SetMessageStateCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SetMessageStateCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void SetMessageStateBat(string[] messageIds, int state) {
            // SetMessageStateBat sends the array of ids first and one shared state after it. Every
            // id in messageIds is sent with the same state value.
            this.Invoke("SetMessageStateBat", new object[] {messageIds, state});
        }
        public void SetMessageStateBatAsync(string[] messageIds, int state) {
            this.SetMessageStateBatAsync(messageIds, state, null);
        }
        public void SetMessageStateBatAsync(string[] messageIds, int state, object userState) {
            if ((this.SetMessageStateBatOperationCompleted == null)) {
                this.SetMessageStateBatOperationCompleted = new SendOrPostCallback(this.OnSetMessageStateBatOperationCompleted);
            }
            this.InvokeAsync("SetMessageStateBat", new object[] {messageIds, state}, this.SetMessageStateBatOperationCompleted, userState);
        }
        private void OnSetMessageStateBatOperationCompleted(object arg) {
            if ((this.SetMessageStateBatCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.SetMessageStateBatCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void ClearExpiredMessages() {
            // ClearExpiredMessages sends no argument and returns nothing, so the request is just
            // the empty operation element.
            this.Invoke("ClearExpiredMessages", new object[0]);
        }
        public void ClearExpiredMessagesAsync() {
            this.ClearExpiredMessagesAsync(null);
        }
        public void ClearExpiredMessagesAsync(object userState) {
            if ((this.ClearExpiredMessagesOperationCompleted == null)) {
                this.ClearExpiredMessagesOperationCompleted = new SendOrPostCallback(this.OnClearExpiredMessagesOperationCompleted);
            }
            this.InvokeAsync("ClearExpiredMessages", new object[0], this.ClearExpiredMessagesOperationCompleted, userState);
        }
        private void OnClearExpiredMessagesOperationCompleted(object arg) {
            if ((this.ClearExpiredMessagesCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ClearExpiredMessagesCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void ClearExchangeTimeout(int timeoutSeconds) {
            // timeoutSeconds is the only argument, an int sent as given. ClearExchangeTimeout(60)
            // sends 60.
            this.Invoke("ClearExchangeTimeout", new object[] {timeoutSeconds});
        }
        public void ClearExchangeTimeoutAsync(int timeoutSeconds) {
            this.ClearExchangeTimeoutAsync(timeoutSeconds, null);
        }
        public void ClearExchangeTimeoutAsync(int timeoutSeconds, object userState) {
            if ((this.ClearExchangeTimeoutOperationCompleted == null)) {
                this.ClearExchangeTimeoutOperationCompleted = new SendOrPostCallback(this.OnClearExchangeTimeoutOperationCompleted);
            }
            this.InvokeAsync("ClearExchangeTimeout", new object[] {timeoutSeconds}, this.ClearExchangeTimeoutOperationCompleted, userState);
        }
        private void OnClearExchangeTimeoutOperationCompleted(object arg) {
            if ((this.ClearExchangeTimeoutCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // As with the other void operations, completion reaches
                // ClearExchangeTimeoutCompletedHandlers as AsyncCompletedEventArgs. A handler
                // checks Error to learn whether the call failed.
                this.ClearExchangeTimeoutCompletedHandlers(this, new AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadTerminalCount() {
            object[] results = this.Invoke("ny_UploadLoadTerminalCount", new object[0]);
            // ny_UploadLoadTerminalCount and the four ny_UploadLoad counts after it send no
            // arguments and unbox an int from results[0], like ny_UploadLoadGroupCount. Unlike it,
            // they complete through handler fields instead of events.
            return ((int)(results[0]));
        }
        public void ny_UploadLoadTerminalCountAsync() {
            this.ny_UploadLoadTerminalCountAsync(null);
        }
        public void ny_UploadLoadTerminalCountAsync(object userState) {
            if ((this.ny_UploadLoadTerminalCountOperationCompleted == null)) {
                this.ny_UploadLoadTerminalCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadTerminalCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadTerminalCount", new object[0], this.ny_UploadLoadTerminalCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadTerminalCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadTerminalCountCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadTerminalCountCompletedHandlers(this, new ny_UploadLoadTerminalCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadX86Count() {
            object[] results = this.Invoke("ny_UploadLoadX86Count", new object[0]);
            // The int is unboxed straight from the reply, and no range or sign is checked here.
            return ((int)(results[0]));
        }
        public void ny_UploadLoadX86CountAsync() {
            this.ny_UploadLoadX86CountAsync(null);
        }
        public void ny_UploadLoadX86CountAsync(object userState) {
            if ((this.ny_UploadLoadX86CountOperationCompleted == null)) {
                this.ny_UploadLoadX86CountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadX86CountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadX86Count", new object[0], this.ny_UploadLoadX86CountOperationCompleted, userState);
        }
        private void Onny_UploadLoadX86CountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadX86CountCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadX86CountCompletedHandlers(this, new ny_UploadLoadX86CountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadAndroidCount() {
            object[] results = this.Invoke("ny_UploadLoadAndroidCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadAndroidCountAsync() {
            this.ny_UploadLoadAndroidCountAsync(null);
        }
        public void ny_UploadLoadAndroidCountAsync(object userState) {
            if ((this.ny_UploadLoadAndroidCountOperationCompleted == null)) {
                this.ny_UploadLoadAndroidCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadAndroidCountOperationCompleted);
            }
            // ny_UploadLoadAndroidCountAsync posts its completion to the SynchronizationContext
            // that is current when it is called. Handlers in
            // ny_UploadLoadAndroidCountCompletedHandlers therefore run in that context.
            this.InvokeAsync("ny_UploadLoadAndroidCount", new object[0], this.ny_UploadLoadAndroidCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadAndroidCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadAndroidCountCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadAndroidCountCompletedHandlers(this, new ny_UploadLoadAndroidCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadOnlineX86Count() {
            object[] results = this.Invoke("ny_UploadLoadOnlineX86Count", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadOnlineX86CountAsync() {
            this.ny_UploadLoadOnlineX86CountAsync(null);
        }
        public void ny_UploadLoadOnlineX86CountAsync(object userState) {
            if ((this.ny_UploadLoadOnlineX86CountOperationCompleted == null)) {
                this.ny_UploadLoadOnlineX86CountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadOnlineX86CountOperationCompleted);
            }
            // Each ny_ count call is separate. Starting ny_UploadLoadOnlineX86CountAsync and
            // ny_UploadLoadX86CountAsync together gives two independent requests, whose
            // completions come in whatever order the replies arrive.
            this.InvokeAsync("ny_UploadLoadOnlineX86Count", new object[0], this.ny_UploadLoadOnlineX86CountOperationCompleted, userState);
        }
        private void Onny_UploadLoadOnlineX86CountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadOnlineX86CountCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                this.ny_UploadLoadOnlineX86CountCompletedHandlers(this, new ny_UploadLoadOnlineX86CountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [SoapDocumentMethod(Use=SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int ny_UploadLoadOnlineAndroidCount() {
            object[] results = this.Invoke("ny_UploadLoadOnlineAndroidCount", new object[0]);
            return ((int)(results[0]));
        }
        public void ny_UploadLoadOnlineAndroidCountAsync() {
            this.ny_UploadLoadOnlineAndroidCountAsync(null);
        }
        public void ny_UploadLoadOnlineAndroidCountAsync(object userState) {
            if ((this.ny_UploadLoadOnlineAndroidCountOperationCompleted == null)) {
                this.ny_UploadLoadOnlineAndroidCountOperationCompleted = new SendOrPostCallback(this.Onny_UploadLoadOnlineAndroidCountOperationCompleted);
            }
            this.InvokeAsync("ny_UploadLoadOnlineAndroidCount", new object[0], this.ny_UploadLoadOnlineAndroidCountOperationCompleted, userState);
        }
        private void Onny_UploadLoadOnlineAndroidCountOperationCompleted(object arg) {
            if ((this.ny_UploadLoadOnlineAndroidCountCompletedHandlers != null)) {
                InvokeCompletedEventArgs invokeArgs = ((InvokeCompletedEventArgs)(arg));
                // The last callback follows the same rule as the rest: while
                // ny_UploadLoadOnlineAndroidCountCompletedHandlers is null, the count and any
                // error are dropped.
                this.ny_UploadLoadOnlineAndroidCountCompletedHandlers(this, new ny_UploadLoadOnlineAndroidCountCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
}
