/*
 * Declares the callbacks raised when the client's event-based asynchronous calls finish, and the
 * typed argument classes that carry each call's outcome to them. Each argument class takes the raw
 * object array returned by the call, together with the error, cancelled flag and user state that
 * it hands to the AsyncCompletedEventArgs base. Its Result property first calls
 * RaiseExceptionIfNecessary and then casts element 0 to the call's return type. A handler must
 * therefore test Error and Cancelled before reading Result, or be ready for Result to throw.
 * Delegates whose second parameter is plain AsyncCompletedEventArgs expose no Result, so their
 * handlers see only the error, the cancellation flag and the user state.
 */
namespace DBServiceClient.DBClient {
    using System;
    using System.ComponentModel;
    
    // The completion delegates of the operations of DBService.Operations.cs, and the EventArgs that
    // Reference.cs lacks.
    public delegate void ny_UploadLoadGroupCountCompletedEventHandler(object sender, ny_UploadLoadGroupCountCompletedEventArgs e);
    /// <summary>
    /// Every delegate takes the object that raised the completion and an argument instance whose
    /// type fixes what Result yields. C# delegate types are not convertible to one another even
    /// when their signatures match, so a handler written for one of these types cannot be attached
    /// where another is expected.
    /// </summary>
    public delegate void ny_UploadLoadGroupStructCompletedEventHandler(object sender, ny_UploadLoadGroupStructCompletedEventArgs e);
    /// <summary>
    /// This handler receives arguments whose Result is a string, unlike the ny_UploadLoad...Count
    /// delegates, whose argument classes below all yield an int.
    /// </summary>
    public delegate void ny_UploadLoadGroupListCompletedEventHandler(object sender, ny_UploadLoadGroupListCompletedEventArgs e);
    public delegate void ny_UploadLoadProgramCountCompletedEventHandler(object sender, ny_UploadLoadProgramCountCompletedEventArgs e);
    public delegate void ny_UploadLoadResourceCountCompletedEventHandler(object sender, ny_UploadLoadResourceCountCompletedEventArgs e);
    public delegate void ny_UploadLoadUserCountCompletedEventHandler(object sender, ny_UploadLoadUserCountCompletedEventArgs e);
    public delegate void ny_UploadLoadRoleCountCompletedEventHandler(object sender, ny_UploadLoadRoleCountCompletedEventArgs e);
    public delegate void ny_UploadLoadLogCountCompletedEventHandler(object sender, ny_UploadLoadLogCountCompletedEventArgs e);
    public delegate void ny_UploadLoadFacelogCountCompletedEventHandler(object sender, ny_UploadLoadFacelogCountCompletedEventArgs e);
    /// <summary>
    /// ny_SaveClientInfo and ny_DeleteClientInfoByStartLikeTagkey both report through arguments
    /// with a bool Result.
    /// </summary>
    public delegate void ny_SaveClientInfoCompletedEventHandler(object sender, ny_SaveClientInfoCompletedEventArgs e);
    public delegate void ny_DeleteClientInfoByStartLikeTagkeyCompletedEventHandler(object sender, ny_DeleteClientInfoByStartLikeTagkeyCompletedEventArgs e);
    /// <summary>
    /// BackupDB through OptimizeTable pair with bool results, except CheckAllTable, whose arguments
    /// carry a string array instead.
    /// </summary>
    public delegate void BackupDBCompletedEventHandler(object sender, BackupDBCompletedEventArgs e);
    public delegate void CheckAllTableCompletedEventHandler(object sender, CheckAllTableCompletedEventArgs e);
    public delegate void RepairTableCompletedEventHandler(object sender, RepairTableCompletedEventArgs e);
    public delegate void RepairAllTableCompletedEventHandler(object sender, RepairAllTableCompletedEventArgs e);
    public delegate void OptimizeTableCompletedEventHandler(object sender, OptimizeTableCompletedEventArgs e);
    /// <summary>
    /// FindAllCacheServer's arguments yield a CacheServerModel array. The delegates after it mix
    /// bool, long, ResourceModel and int results, so each handler must be written against its own
    /// argument type.
    /// </summary>
    public delegate void FindAllCacheServerCompletedEventHandler(object sender, FindAllCacheServerCompletedEventArgs e);
    public delegate void SaveResourceCompletedEventHandler(object sender, SaveResourceCompletedEventArgs e);
    public delegate void DeleteResourceCompletedEventHandler(object sender, DeleteResourceCompletedEventArgs e);
    public delegate void GetResouceIDCompletedEventHandler(object sender, GetResouceIDCompletedEventArgs e);
    public delegate void GetResouceCompletedEventHandler(object sender, GetResouceCompletedEventArgs e);
    public delegate void SycResouceToCacheServerCompletedEventHandler(object sender, SycResouceToCacheServerCompletedEventArgs e);
    public delegate void GetSycStatusCompletedEventHandler(object sender, GetSycStatusCompletedEventArgs e);
    /// <summary>
    /// Most of the player delegates below complete with a bool Result. FindPlayerByDeviceId,
    /// GetAllPlayers, GetAllPlayerMacs and GetAllDidNames are the ones that carry data back.
    /// </summary>
    public delegate void FindPlayerByDeviceIdCompletedEventHandler(object sender, FindPlayerByDeviceIdCompletedEventArgs e);
    public delegate void GetAllPlayersCompletedEventHandler(object sender, GetAllPlayersCompletedEventArgs e);
    public delegate void GetAllPlayerMacsCompletedEventHandler(object sender, GetAllPlayerMacsCompletedEventArgs e);
    public delegate void GetAllDidNamesCompletedEventHandler(object sender, GetAllDidNamesCompletedEventArgs e);
    public delegate void UpdateInfoCompletedEventHandler(object sender, UpdateInfoCompletedEventArgs e);
    public delegate void UpdateSelfIPCompletedEventHandler(object sender, UpdateSelfIPCompletedEventArgs e);
    public delegate void UpdateIPCompletedEventHandler(object sender, UpdateIPCompletedEventArgs e);
    public delegate void UpdateLastOnlineTimeCompletedEventHandler(object sender, UpdateLastOnlineTimeCompletedEventArgs e);
    public delegate void UpdateNameCompletedEventHandler(object sender, UpdateNameCompletedEventArgs e);
    public delegate void UpdateSchedulingNameCompletedEventHandler(object sender, UpdateSchedulingNameCompletedEventArgs e);
    public delegate void UpdateSwitchTimeCompletedEventHandler(object sender, UpdateSwitchTimeCompletedEventArgs e);
    public delegate void UpdateAttributeCompletedEventHandler(object sender, UpdateAttributeCompletedEventArgs e);
    public delegate void UpdateAttributesCompletedEventHandler(object sender, UpdateAttributesCompletedEventArgs e);
    public delegate void RegisterCompletedEventHandler(object sender, RegisterCompletedEventArgs e);
    public delegate void SetStateCompletedEventHandler(object sender, SetStateCompletedEventArgs e);
    public delegate void SetPlayerStateCompletedEventHandler(object sender, SetPlayerStateCompletedEventArgs e);
    /// <summary>
    /// ResetPlayerStatus completes with the base AsyncCompletedEventArgs. Its handler gets no
    /// Result, so all it can inspect are Error, Cancelled and UserState.
    /// </summary>
    public delegate void ResetPlayerStatusCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void ExportStateCompletedEventHandler(object sender, ExportStateCompletedEventArgs e);
    public delegate void GetDownloadInfoByDeviceIdCompletedEventHandler(object sender, GetDownloadInfoByDeviceIdCompletedEventArgs e);
    public delegate void GetScreenStateByDeviceIdCompletedEventHandler(object sender, GetScreenStateByDeviceIdCompletedEventArgs e);
    public delegate void GetDeviceTimeByDeviceIdCompletedEventHandler(object sender, GetDeviceTimeByDeviceIdCompletedEventArgs e);
    public delegate void GetLogListByDeviceIdCompletedEventHandler(object sender, GetLogListByDeviceIdCompletedEventArgs e);
    public delegate void GetDebugsByDeviceIdCompletedEventHandler(object sender, GetDebugsByDeviceIdCompletedEventArgs e);
    /// <summary>
    /// ClearDebugAndErrorLogs also uses the base argument type. Nothing comes back to read, and
    /// Error being null is the only sign the call completed.
    /// </summary>
    public delegate void ClearDebugAndErrorLogsCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DebugByDeviceIdCompletedEventHandler(object sender, DebugByDeviceIdCompletedEventArgs e);
    public delegate void UpdatePasswordByDeviceIdCompletedEventHandler(object sender, UpdatePasswordByDeviceIdCompletedEventArgs e);
    public delegate void SetScreenStateByDeviceIdCompletedEventHandler(object sender, SetScreenStateByDeviceIdCompletedEventArgs e);
    /// <summary>
    /// UpdateOnlinePlayersState has no typed arguments either. Its handler has no
    /// RaiseExceptionIfNecessary call made for it, so it must check Error itself.
    /// </summary>
    public delegate void UpdateOnlinePlayersStateCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// queue_Send and queue_Send2 report a string, queue_SendMessage an array of ResponseModel, and
    /// the two queue_DeleteNoMessage variants a bool.
    /// </summary>
    public delegate void queue_SendCompletedEventHandler(object sender, queue_SendCompletedEventArgs e);
    public delegate void queue_Send2CompletedEventHandler(object sender, queue_Send2CompletedEventArgs e);
    public delegate void queue_SendMessageCompletedEventHandler(object sender, queue_SendMessageCompletedEventArgs e);
    public delegate void queue_DeleteNoMessageCompletedEventHandler(object sender, queue_DeleteNoMessageCompletedEventArgs e);
    public delegate void queue_DeleteNoMessage2CompletedEventHandler(object sender, queue_DeleteNoMessage2CompletedEventArgs e);
    public delegate void FindSendsByDeviceIdCompletedEventHandler(object sender, FindSendsByDeviceIdCompletedEventArgs e);
    public delegate void UpdateSendStateCompletedEventHandler(object sender, UpdateSendStateCompletedEventArgs e);
    public delegate void LEDSendCompletedEventHandler(object sender, LEDSendCompletedEventArgs e);
    public delegate void GetPlayersOnlineInfoCompletedEventHandler(object sender, GetPlayersOnlineInfoCompletedEventArgs e);
    /// <summary>
    /// SaveBankCollect and SaveBankCollect_Mode report a bool, while GetBankCollect hands back a
    /// single SWDataTableModel.
    /// </summary>
    public delegate void SaveBankCollectCompletedEventHandler(object sender, SaveBankCollectCompletedEventArgs e);
    public delegate void SaveBankCollect_ModeCompletedEventHandler(object sender, SaveBankCollect_ModeCompletedEventArgs e);
    public delegate void GetBankCollectCompletedEventHandler(object sender, GetBankCollectCompletedEventArgs e);
    public delegate void LoadAllCompletedEventHandler(object sender, LoadAllCompletedEventArgs e);
    public delegate void UpdateRssValueCompletedEventHandler(object sender, UpdateRssValueCompletedEventArgs e);
    public delegate void UpdateRssValueListCompletedEventHandler(object sender, UpdateRssValueListCompletedEventArgs e);
    /// <summary>
    /// The weather delegates differ in shape. The Current lists and FindCurrentWeatherByCityId use
    /// CurrentWeatherModel, the other weather lookups use WeatherModel, and both FindIssueTime
    /// delegates use a single DateTime.
    /// </summary>
    public delegate void FindAreaListCompletedEventHandler(object sender, FindAreaListCompletedEventArgs e);
    public delegate void SaveWeatherCompletedEventHandler(object sender, SaveWeatherCompletedEventArgs e);
    public delegate void GetCurrentWeatherListCompletedEventHandler(object sender, GetCurrentWeatherListCompletedEventArgs e);
    public delegate void GetCurrentWeatherListByCityIdsCompletedEventHandler(object sender, GetCurrentWeatherListByCityIdsCompletedEventArgs e);
    public delegate void FindCurrentWeatherByCityIdCompletedEventHandler(object sender, FindCurrentWeatherByCityIdCompletedEventArgs e);
    public delegate void FindIssueTimeByCityIdCompletedEventHandler(object sender, FindIssueTimeByCityIdCompletedEventArgs e);
    public delegate void FindIssueTimeListByCityIdCompletedEventHandler(object sender, FindIssueTimeListByCityIdCompletedEventArgs e);
    public delegate void SaveWeatherListCompletedEventHandler(object sender, SaveWeatherListCompletedEventArgs e);
    public delegate void GetWeatherListCompletedEventHandler(object sender, GetWeatherListCompletedEventArgs e);
    public delegate void GetWeatherListByCityIdsCompletedEventHandler(object sender, GetWeatherListByCityIdsCompletedEventArgs e);
    public delegate void FindWeatherByCityIdCompletedEventHandler(object sender, FindWeatherByCityIdCompletedEventArgs e);
    /// <summary>
    /// Every delegate from StoreMessage through ClearExchangeTimeout uses the base argument type,
    /// apart from the two Pop delegates, so those calls return no value to their handlers.
    /// </summary>
    public delegate void StoreMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void StoreMessageWithCTCheckCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void StoreMessageWithCCheckCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// PopMessages and PopCategoryMessages are the exceptions in this run: their arguments carry a
    /// ResponseModel array.
    /// </summary>
    public delegate void PopMessagesCompletedEventHandler(object sender, PopMessagesCompletedEventArgs e);
    public delegate void PopCategoryMessagesCompletedEventHandler(object sender, PopCategoryMessagesCompletedEventArgs e);
    public delegate void DeleteMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DelayMessageCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void DeleteMessagesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void SetMessageStateCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void SetMessageStateBatCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void ClearExpiredMessagesCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    public delegate void ClearExchangeTimeoutCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
    /// <summary>
    /// The five count delegates here all pair with argument classes whose Result unboxes an int.
    /// </summary>
    public delegate void ny_UploadLoadTerminalCountCompletedEventHandler(object sender, ny_UploadLoadTerminalCountCompletedEventArgs e);
    public delegate void ny_UploadLoadX86CountCompletedEventHandler(object sender, ny_UploadLoadX86CountCompletedEventArgs e);
    public delegate void ny_UploadLoadAndroidCountCompletedEventHandler(object sender, ny_UploadLoadAndroidCountCompletedEventArgs e);
    public delegate void ny_UploadLoadOnlineX86CountCompletedEventHandler(object sender, ny_UploadLoadOnlineX86CountCompletedEventArgs e);
    public delegate void ny_UploadLoadOnlineAndroidCountCompletedEventHandler(object sender, ny_UploadLoadOnlineAndroidCountCompletedEventArgs e);
    
    /// <summary>
    /// Carries the outcome of ny_UploadLoadGroupList. The constructor is internal, so only code in
    /// this assembly can build one. It forwards exception, cancelled and userState to the base and
    /// keeps results itself.
    /// </summary>
    public class ny_UploadLoadGroupListCompletedEventArgs : AsyncCompletedEventArgs {
        /// <summary>
        /// Holds the caller's array by reference, not a copy. Only index 0 is ever read, so any
        /// further elements are ignored.
        /// </summary>
        private object[] results;
        /// <summary>
        /// results is stored without a check. A null array is accepted here and only fails later,
        /// when Result indexes it and throws NullReferenceException; an empty array fails there
        /// with IndexOutOfRangeException.
        /// </summary>
        internal ny_UploadLoadGroupListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                // Throws before any cast if the call did not complete. A non-null Error is
                // rethrown wrapped in a TargetInvocationException with the original as
                // InnerException; otherwise a true Cancelled raises InvalidOperationException.
                // results is therefore read only for a completed call.
                this.RaiseExceptionIfNecessary();
                // This is a reference cast: a null element yields null rather than throwing, while
                // an element of any other type throws InvalidCastException.
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Same pattern as above with an int result. Because Result unboxes, element 0 must hold a
    /// boxed int of exactly that type.
    /// </summary>
    public class ny_UploadLoadProgramCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadProgramCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxing needs the exact type. A boxed 7 returns 7, a null element throws
                // NullReferenceException, and a boxed long or short throws InvalidCastException
                // even when the value would fit.
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadResourceCount. Reading Result twice repeats both the error check
    /// and the unboxing, because nothing is cached.
    /// </summary>
    public class ny_UploadLoadResourceCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadResourceCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadUserCount. The getter is the only way to reach the value, since
    /// results is private and no other member exposes it.
    /// </summary>
    public class ny_UploadLoadUserCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadUserCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadRoleCount. Reading Result on a failed call throws inside the
    /// handler itself, so a handler should test Error and Cancelled first or catch.
    /// </summary>
    public class ny_UploadLoadRoleCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadRoleCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadLogCount. A count of zero and a failed call stay distinct,
    /// because failure throws from Result instead of producing 0.
    /// </summary>
    public class ny_UploadLoadLogCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadLogCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadFacelogCount. UserState passes to the base unchanged, which lets
    /// a handler match this completion to the call that started it when several are in flight.
    /// </summary>
    public class ny_UploadLoadFacelogCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadFacelogCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of ny_SaveClientInfo. A false Result is a value the call returned; Result never
    /// turns an exception into false.
    /// </summary>
    public class ny_SaveClientInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_SaveClientInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Unboxes to bool, so a null element throws NullReferenceException rather than
                // reading as false.
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of ny_DeleteClientInfoByStartLikeTagkey, built and read exactly like the save
    /// variant above.
    /// </summary>
    public class ny_DeleteClientInfoByStartLikeTagkeyCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_DeleteClientInfoByStartLikeTagkeyCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of BackupDB. Its constructor ignores every element of results after index 0.
    /// </summary>
    public class BackupDBCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal BackupDBCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// CheckAllTable yields a string array. A null element gives a null array that the handler must
    /// guard against. An object array holding strings still throws InvalidCastException, because an
    /// array cast checks the runtime array type, not its contents.
    /// </summary>
    public class CheckAllTableCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal CheckAllTableCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of RepairTable. Only a boxed bool in element 0 unboxes; a boxed int such as 1
    /// throws InvalidCastException instead of reading as true.
    /// </summary>
    public class RepairTableCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RepairTableCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of RepairAllTable, same shape as RepairTable.
    /// </summary>
    public class RepairAllTableCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RepairAllTableCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of OptimizeTable. Cancelled and Error come from the base, so a cancelled call
    /// never reaches the cast.
    /// </summary>
    public class OptimizeTableCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal OptimizeTableCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindAllCacheServer yields a CacheServerModel array. It is the same instance stored in
    /// results, so changes a handler makes to it are seen by anything else reading this arguments
    /// object.
    /// </summary>
    public class FindAllCacheServerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindAllCacheServerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public CacheServerModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                // A null element returns a null array; an empty array is returned as is, so
                // handlers should allow for both.
                return ((CacheServerModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SaveResource.
    /// </summary>
    public class SaveResourceCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveResourceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of DeleteResource, structured like SaveResource.
    /// </summary>
    public class DeleteResourceCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DeleteResourceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetResouceID yields a long, so element 0 must be a boxed long. A boxed int 42 would throw
    /// InvalidCastException rather than widen to 42L.
    /// </summary>
    public class GetResouceIDCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetResouceIDCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public long Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((long)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetResouce yields a single ResourceModel through a reference cast. A null element returns
    /// null without throwing.
    /// </summary>
    public class GetResouceCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetResouceCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public ResourceModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResourceModel)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SycResouceToCacheServer.
    /// </summary>
    public class SycResouceToCacheServerCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SycResouceToCacheServerCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetSycStatus yields an int. The number is passed through as unboxed, with no range check or
    /// mapping here.
    /// </summary>
    public class GetSycStatusCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetSycStatusCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindPlayerByDeviceId yields one PlayerModel. A null element comes back as null, which Result
    /// does not treat as an error.
    /// </summary>
    public class FindPlayerByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindPlayerByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public PlayerModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PlayerModel)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetAllPlayers yields a PlayerModel array. Element 0 must be a PlayerModel array at runtime,
    /// not an object array of players.
    /// </summary>
    public class GetAllPlayersCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetAllPlayersCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public PlayerModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((PlayerModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetAllPlayerMacs yields a string array, read with the same rules as CheckAllTable's result.
    /// </summary>
    public class GetAllPlayerMacsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetAllPlayerMacsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetAllDidNames yields a string array in the same way.
    /// </summary>
    public class GetAllDidNamesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetAllDidNamesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateInfo. This and the update and state classes that follow up to
    /// SetPlayerState all share one shape: a stored array, an error check, then a bool unbox of
    /// index 0.
    /// </summary>
    public class UpdateInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateSelfIP.
    /// </summary>
    public class UpdateSelfIPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateSelfIPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateIP.
    /// </summary>
    public class UpdateIPCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateIPCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateLastOnlineTime.
    /// </summary>
    public class UpdateLastOnlineTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateLastOnlineTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateName.
    /// </summary>
    public class UpdateNameCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateNameCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateSchedulingName.
    /// </summary>
    public class UpdateSchedulingNameCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateSchedulingNameCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateSwitchTime.
    /// </summary>
    public class UpdateSwitchTimeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateSwitchTimeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateAttribute, the single-item counterpart of UpdateAttributes below; both
    /// yield one bool.
    /// </summary>
    public class UpdateAttributeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateAttributeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateAttributes. It returns a single bool for the whole call, not one per
    /// item.
    /// </summary>
    public class UpdateAttributesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateAttributesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of Register.
    /// </summary>
    public class RegisterCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal RegisterCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SetState.
    /// </summary>
    public class SetStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SetStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SetPlayerState.
    /// </summary>
    public class SetPlayerStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SetPlayerStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// ExportState yields a string through a reference cast, so a null element is returned as null.
    /// </summary>
    public class ExportStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ExportStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetDownloadInfoByDeviceId yields a string. Any structure inside it is left for the handler
    /// to interpret.
    /// </summary>
    public class GetDownloadInfoByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDownloadInfoByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetScreenStateByDeviceId yields an int, unboxed with the exact-type rule shown earlier.
    /// </summary>
    public class GetScreenStateByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetScreenStateByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetDeviceTimeByDeviceId yields a string, not a DateTime, so any parsing of the time is up to
    /// the handler.
    /// </summary>
    public class GetDeviceTimeByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDeviceTimeByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetLogListByDeviceId yields a string array.
    /// </summary>
    public class GetLogListByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetLogListByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetDebugsByDeviceId yields a string array.
    /// </summary>
    public class GetDebugsByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetDebugsByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of DebugByDeviceId.
    /// </summary>
    public class DebugByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal DebugByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdatePasswordByDeviceId. The value passes through Result only; nothing else
    /// here stores or logs it.
    /// </summary>
    public class UpdatePasswordByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdatePasswordByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SetScreenStateByDeviceId, the write counterpart of the int-valued
    /// screen-state read above.
    /// </summary>
    public class SetScreenStateByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SetScreenStateByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// queue_Send yields a string, returned as is, including null.
    /// </summary>
    public class queue_SendCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal queue_SendCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// queue_Send2 yields a string with the same casting rules as queue_Send.
    /// </summary>
    public class queue_Send2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal queue_Send2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// queue_SendMessage yields a ResponseModel array, the same element type that the Pop message
    /// classes return.
    /// </summary>
    public class queue_SendMessageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal queue_SendMessageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public ResponseModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResponseModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of queue_DeleteNoMessage.
    /// </summary>
    public class queue_DeleteNoMessageCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal queue_DeleteNoMessageCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of queue_DeleteNoMessage2.
    /// </summary>
    public class queue_DeleteNoMessage2CompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal queue_DeleteNoMessage2CompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindSendsByDeviceId yields a ProgramSendModel array. A null or empty array is returned
    /// unchanged.
    /// </summary>
    public class FindSendsByDeviceIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindSendsByDeviceIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public ProgramSendModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ProgramSendModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateSendState.
    /// </summary>
    public class UpdateSendStateCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateSendStateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// LEDSend yields a string rather than a bool, so success has to be read from its content by
    /// the handler.
    /// </summary>
    public class LEDSendCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LEDSendCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetPlayersOnlineInfo yields a string array.
    /// </summary>
    public class GetPlayersOnlineInfoCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetPlayersOnlineInfoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SaveBankCollect.
    /// </summary>
    public class SaveBankCollectCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveBankCollectCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SaveBankCollect_Mode.
    /// </summary>
    public class SaveBankCollect_ModeCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveBankCollect_ModeCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetBankCollect yields one SWDataTableModel through a reference cast. A null element returns
    /// null.
    /// </summary>
    public class GetBankCollectCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetBankCollectCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public SWDataTableModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SWDataTableModel)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// LoadAll yields an RssModel array.
    /// </summary>
    public class LoadAllCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal LoadAllCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public RssModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RssModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateRssValue.
    /// </summary>
    public class UpdateRssValueCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateRssValueCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of UpdateRssValueList. It gives one bool for the whole list.
    /// </summary>
    public class UpdateRssValueListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal UpdateRssValueListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindAreaList yields an AreaModel array.
    /// </summary>
    public class FindAreaListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindAreaListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public AreaModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((AreaModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SaveWeather.
    /// </summary>
    public class SaveWeatherCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveWeatherCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetCurrentWeatherList yields a CurrentWeatherModel array.
    /// </summary>
    public class GetCurrentWeatherListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetCurrentWeatherListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public CurrentWeatherModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CurrentWeatherModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetCurrentWeatherListByCityIds yields the same array type as GetCurrentWeatherList, so one
    /// handler body can read either result.
    /// </summary>
    public class GetCurrentWeatherListByCityIdsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetCurrentWeatherListByCityIdsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public CurrentWeatherModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CurrentWeatherModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindCurrentWeatherByCityId yields a single CurrentWeatherModel, not an array. A null element
    /// returns null.
    /// </summary>
    public class FindCurrentWeatherByCityIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindCurrentWeatherByCityIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public CurrentWeatherModel Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CurrentWeatherModel)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindIssueTimeByCityId yields a DateTime. As a value type it is unboxed, so a null element
    /// throws NullReferenceException instead of giving DateTime.MinValue, and the value keeps
    /// whatever Kind it was boxed with.
    /// </summary>
    public class FindIssueTimeByCityIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindIssueTimeByCityIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DateTime)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindIssueTimeListByCityId also yields one DateTime rather than a collection, with the same
    /// unboxing rules as FindIssueTimeByCityId.
    /// </summary>
    public class FindIssueTimeListByCityIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindIssueTimeListByCityIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public DateTime Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DateTime)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Bool outcome of SaveWeatherList. It is one bool for the whole list.
    /// </summary>
    public class SaveWeatherListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal SaveWeatherListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetWeatherList yields a WeatherModel array.
    /// </summary>
    public class GetWeatherListCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetWeatherListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public WeatherModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WeatherModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// GetWeatherListByCityIds yields a WeatherModel array, the same type as GetWeatherList.
    /// </summary>
    public class GetWeatherListByCityIdsCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal GetWeatherListByCityIdsCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public WeatherModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WeatherModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// FindWeatherByCityId yields a WeatherModel array, unlike FindCurrentWeatherByCityId, which
    /// yields a single model. Handlers must treat the two differently.
    /// </summary>
    public class FindWeatherByCityIdCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal FindWeatherByCityIdCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public WeatherModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WeatherModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// PopMessages yields a ResponseModel array. It is one of the two message-store calls above
    /// that returns data.
    /// </summary>
    public class PopMessagesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal PopMessagesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public ResponseModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResponseModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// PopCategoryMessages yields a ResponseModel array, the same type as PopMessages.
    /// </summary>
    public class PopCategoryMessagesCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal PopCategoryMessagesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public ResponseModel[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ResponseModel[])(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadTerminalCount.
    /// </summary>
    public class ny_UploadLoadTerminalCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadTerminalCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadX86Count.
    /// </summary>
    public class ny_UploadLoadX86CountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadX86CountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadAndroidCount.
    /// </summary>
    public class ny_UploadLoadAndroidCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadAndroidCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadOnlineX86Count.
    /// </summary>
    public class ny_UploadLoadOnlineX86CountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadOnlineX86CountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    /// <summary>
    /// Int outcome of ny_UploadLoadOnlineAndroidCount, the last of the int count classes, read the
    /// same way as the rest.
    /// </summary>
    public class ny_UploadLoadOnlineAndroidCountCompletedEventArgs : AsyncCompletedEventArgs {
        private object[] results;
        internal ny_UploadLoadOnlineAndroidCountCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Like every Result here, this unboxes only after the error check passes. A boxed
                // 3 gives 3; anything other than a boxed int throws.
                return ((int)(this.results[0]));
            }
        }
    }
}
