namespace DBServiceClient.DBClient {
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DBServiceSoap", Namespace="http://www.evtezo.cn")]
    public partial class DBService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ny_UploadLoadGroupCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadGroupStructOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadGroupListOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadProgramCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadResourceCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadUserCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadRoleCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadLogCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadFacelogCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_SaveClientInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_DeleteClientInfoByStartLikeTagkeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback BackupDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback CheckAllTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback RepairTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback RepairAllTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback OptimizeTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindAllCacheServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveResourceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteResourceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetResouceIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetResouceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SycResouceToCacheServerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSycStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindPlayerByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPlayersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllPlayerMacsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllDidNamesOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSelfIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateIPOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateLastOnlineTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSchedulingNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSwitchTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAttributeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAttributesOperationCompleted;
        
        private System.Threading.SendOrPostCallback RegisterOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetPlayerStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback ResetPlayerStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExportStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDownloadInfoByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetScreenStateByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeviceTimeByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogListByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDebugsByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearDebugAndErrorLogsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DebugByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePasswordByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetScreenStateByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateOnlinePlayersStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback queue_SendOperationCompleted;
        
        private System.Threading.SendOrPostCallback queue_Send2OperationCompleted;
        
        private System.Threading.SendOrPostCallback queue_SendMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback queue_DeleteNoMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback queue_DeleteNoMessage2OperationCompleted;
        
        private System.Threading.SendOrPostCallback FindSendsByDeviceIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSendStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback LEDSendOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPlayersOnlineInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveBankCollectOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveBankCollect_ModeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBankCollectOperationCompleted;
        
        private System.Threading.SendOrPostCallback LoadAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRssValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateRssValueListOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindAreaListOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveWeatherOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentWeatherListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCurrentWeatherListByCityIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindCurrentWeatherByCityIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindIssueTimeByCityIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindIssueTimeListByCityIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback SaveWeatherListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWeatherListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWeatherListByCityIdsOperationCompleted;
        
        private System.Threading.SendOrPostCallback FindWeatherByCityIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreMessageWithCTCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback StoreMessageWithCCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback PopMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback PopCategoryMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DelayMessageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMessageStateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetMessageStateBatOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearExpiredMessagesOperationCompleted;
        
        private System.Threading.SendOrPostCallback ClearExchangeTimeoutOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadTerminalCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadX86CountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadAndroidCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadOnlineX86CountOperationCompleted;
        
        private System.Threading.SendOrPostCallback ny_UploadLoadOnlineAndroidCountOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public DBService() {
            this.Url = global::DBServiceClient.Properties.Settings.Default.DBServiceClient_DBClient_DBService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event ny_UploadLoadGroupCountCompletedEventHandler ny_UploadLoadGroupCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadGroupStructCompletedEventHandler ny_UploadLoadGroupStructCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadGroupListCompletedEventHandler ny_UploadLoadGroupListCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadProgramCountCompletedEventHandler ny_UploadLoadProgramCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadResourceCountCompletedEventHandler ny_UploadLoadResourceCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadUserCountCompletedEventHandler ny_UploadLoadUserCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadRoleCountCompletedEventHandler ny_UploadLoadRoleCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadLogCountCompletedEventHandler ny_UploadLoadLogCountCompleted;
        
        /// <remarks/>
        public event ny_UploadLoadFacelogCountCompletedEventHandler ny_UploadLoadFacelogCountCompleted;
        
        /// <remarks/>
        public event ny_SaveClientInfoCompletedEventHandler ny_SaveClientInfoCompleted;
        
        /// <remarks/>
        public event ny_DeleteClientInfoByStartLikeTagkeyCompletedEventHandler ny_DeleteClientInfoByStartLikeTagkeyCompleted;
        
        /// <remarks/>
        public event BackupDBCompletedEventHandler BackupDBCompleted;
        
        /// <remarks/>
        public event CheckAllTableCompletedEventHandler CheckAllTableCompleted;
    }
}
