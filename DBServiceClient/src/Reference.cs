namespace DBServiceClient.DBClient {
    #pragma warning disable 1591
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class WeatherModel {
        
        private string idField;
        
        private string cityIdField;
        
        private System.DateTime dateField;
        
        private System.DateTime collectTimeField;
        
        private string dayWeatherField;
        
        private string nightWeatherField;
        
        private int maxTemperatureField;
        
        private int minTemperatureField;
        
        private string windField;
        
        private string windDescriptionField;
        
        private System.DateTime issueTimeField;
        
        private string displayNameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string CityId {
            get {
                return this.cityIdField;
            }
            set {
                this.cityIdField = value;
            }
        }
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
        
        public System.DateTime CollectTime {
            get {
                return this.collectTimeField;
            }
            set {
                this.collectTimeField = value;
            }
        }
        
        public string DayWeather {
            get {
                return this.dayWeatherField;
            }
            set {
                this.dayWeatherField = value;
            }
        }
        
        public string NightWeather {
            get {
                return this.nightWeatherField;
            }
            set {
                this.nightWeatherField = value;
            }
        }
        
        public int MaxTemperature {
            get {
                return this.maxTemperatureField;
            }
            set {
                this.maxTemperatureField = value;
            }
        }
        
        public int MinTemperature {
            get {
                return this.minTemperatureField;
            }
            set {
                this.minTemperatureField = value;
            }
        }
        
        public string Wind {
            get {
                return this.windField;
            }
            set {
                this.windField = value;
            }
        }
        
        public string WindDescription {
            get {
                return this.windDescriptionField;
            }
            set {
                this.windDescriptionField = value;
            }
        }
        
        public System.DateTime IssueTime {
            get {
                return this.issueTimeField;
            }
            set {
                this.issueTimeField = value;
            }
        }
        
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CurrentWeatherModel {
        
        private string idField;
        
        private string cityIdField;
        
        private System.DateTime collectTimeField;
        
        private string windDirectionField;
        
        private int windLevelField;
        
        private string humidityField;
        
        private string temperatureField;
        
        private System.DateTime issueTimeField;
        
        private string displayNameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string CityId {
            get {
                return this.cityIdField;
            }
            set {
                this.cityIdField = value;
            }
        }
        
        public System.DateTime CollectTime {
            get {
                return this.collectTimeField;
            }
            set {
                this.collectTimeField = value;
            }
        }
        
        public string WindDirection {
            get {
                return this.windDirectionField;
            }
            set {
                this.windDirectionField = value;
            }
        }
        
        public int WindLevel {
            get {
                return this.windLevelField;
            }
            set {
                this.windLevelField = value;
            }
        }
        
        public string Humidity {
            get {
                return this.humidityField;
            }
            set {
                this.humidityField = value;
            }
        }
        
        public string Temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }
        
        public System.DateTime IssueTime {
            get {
                return this.issueTimeField;
            }
            set {
                this.issueTimeField = value;
            }
        }
        
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AreaModel {
        
        private string idField;
        
        private string parentIdField;
        
        private string nameField;
        
        private string displayNameField;
        
        private string urlField;
        
        private int levelField;
        
        private string cityXField;
        
        private string cityYField;
        
        private bool shouldCollectField;
        
        private AreaModel[] childrenField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string ParentId {
            get {
                return this.parentIdField;
            }
            set {
                this.parentIdField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public int Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        public string CityX {
            get {
                return this.cityXField;
            }
            set {
                this.cityXField = value;
            }
        }
        
        public string CityY {
            get {
                return this.cityYField;
            }
            set {
                this.cityYField = value;
            }
        }
        
        public bool ShouldCollect {
            get {
                return this.shouldCollectField;
            }
            set {
                this.shouldCollectField = value;
            }
        }
        
        public AreaModel[] Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RssModel {
        
        private int rssIDField;
        
        private string rssNameField;
        
        private string rssValueField;
        
        private System.DateTime updateTimeField;
        
        public int RssID {
            get {
                return this.rssIDField;
            }
            set {
                this.rssIDField = value;
            }
        }
        
        public string RssName {
            get {
                return this.rssNameField;
            }
            set {
                this.rssNameField = value;
            }
        }
        
        public string RssValue {
            get {
                return this.rssValueField;
            }
            set {
                this.rssValueField = value;
            }
        }
        
        public System.DateTime UpdateTime {
            get {
                return this.updateTimeField;
            }
            set {
                this.updateTimeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SWDataTableModel {
        
        private string mainTitleField;
        
        private string subTitleField;
        
        private string notesField;
        
        private string[] columnsField;
        
        private string[][] rowsField;
        
        private string srcField;
        
        private System.DateTime deadlineField;
        
        public string MainTitle {
            get {
                return this.mainTitleField;
            }
            set {
                this.mainTitleField = value;
            }
        }
        
        public string SubTitle {
            get {
                return this.subTitleField;
            }
            set {
                this.subTitleField = value;
            }
        }
        
        public string Notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
            }
        }
        
        public string[] Columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ArrayOfString")]
        [System.Xml.Serialization.XmlArrayItemAttribute(NestingLevel=1)]
        public string[][] Rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
            }
        }
        
        public string Src {
            get {
                return this.srcField;
            }
            set {
                this.srcField = value;
            }
        }
        
        public System.DateTime Deadline {
            get {
                return this.deadlineField;
            }
            set {
                this.deadlineField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProgramModel {
        
        private string idField;
        
        private string nameField;
        
        private string stateField;
        
        private string bak0Field;
        
        private string bak1Field;
        
        private string bak2Field;
        
        private string bak3Field;
        
        private string bak4Field;
        
        private string bak5Field;
        
        private string bak6Field;
        
        private string bak7Field;
        
        private string bak8Field;
        
        private string bak9Field;
        
        private string remarkField;
        
        private System.DateTime createTimeField;
        
        private System.DateTime modifyTimeField;
        
        private string createUserIdField;
        
        private string modifyUserIdField;
        
        private string categoryIdField;
        
        private string xmlField;
        
        private string jsonField;
        
        private string categoryNameField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Bak0 {
            get {
                return this.bak0Field;
            }
            set {
                this.bak0Field = value;
            }
        }
        
        public string Bak1 {
            get {
                return this.bak1Field;
            }
            set {
                this.bak1Field = value;
            }
        }
        
        public string Bak2 {
            get {
                return this.bak2Field;
            }
            set {
                this.bak2Field = value;
            }
        }
        
        public string Bak3 {
            get {
                return this.bak3Field;
            }
            set {
                this.bak3Field = value;
            }
        }
        
        public string Bak4 {
            get {
                return this.bak4Field;
            }
            set {
                this.bak4Field = value;
            }
        }
        
        public string Bak5 {
            get {
                return this.bak5Field;
            }
            set {
                this.bak5Field = value;
            }
        }
        
        public string Bak6 {
            get {
                return this.bak6Field;
            }
            set {
                this.bak6Field = value;
            }
        }
        
        public string Bak7 {
            get {
                return this.bak7Field;
            }
            set {
                this.bak7Field = value;
            }
        }
        
        public string Bak8 {
            get {
                return this.bak8Field;
            }
            set {
                this.bak8Field = value;
            }
        }
        
        public string Bak9 {
            get {
                return this.bak9Field;
            }
            set {
                this.bak9Field = value;
            }
        }
        
        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        public System.DateTime CreateTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }
        
        public System.DateTime ModifyTime {
            get {
                return this.modifyTimeField;
            }
            set {
                this.modifyTimeField = value;
            }
        }
        
        public string CreateUserId {
            get {
                return this.createUserIdField;
            }
            set {
                this.createUserIdField = value;
            }
        }
        
        public string ModifyUserId {
            get {
                return this.modifyUserIdField;
            }
            set {
                this.modifyUserIdField = value;
            }
        }
        
        public string CategoryId {
            get {
                return this.categoryIdField;
            }
            set {
                this.categoryIdField = value;
            }
        }
        
        public string Xml {
            get {
                return this.xmlField;
            }
            set {
                this.xmlField = value;
            }
        }
        
        public string Json {
            get {
                return this.jsonField;
            }
            set {
                this.jsonField = value;
            }
        }
        
        public string CategoryName {
            get {
                return this.categoryNameField;
            }
            set {
                this.categoryNameField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProgramSendModel {
        
        private string idField;
        
        private string programIdField;
        
        private string nameField;
        
        private int lenField;
        
        private int priorityField;
        
        private System.DateTime beginTimeField;
        
        private System.DateTime endTimeField;
        
        private int orderField;
        
        private string deviceIdField;
        
        private string typeField;
        
        private string sendStateField;
        
        private string checkStateField;
        
        private string sendUserIdField;
        
        private string checkUserIdField;
        
        private string uncheckUserIdField;
        
        private string cancelUserIdField;
        
        private System.DateTime sendTimeField;
        
        private System.DateTime checkTimeField;
        
        private System.DateTime uncheckTimeField;
        
        private System.DateTime cancelTimeField;
        
        private string dataField;
        
        private string batchField;
        
        private string downLoadStatusField;
        
        private string playerNameField;
        
        private ProgramModel programField;
        
        private string resetTimesField;
        
        private string accountField;
        
        private string userNameField;
        
        private string isProgramAlreadySendField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string ProgramId {
            get {
                return this.programIdField;
            }
            set {
                this.programIdField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public int Len {
            get {
                return this.lenField;
            }
            set {
                this.lenField = value;
            }
        }
        
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        public System.DateTime BeginTime {
            get {
                return this.beginTimeField;
            }
            set {
                this.beginTimeField = value;
            }
        }
        
        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
        
        public int Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        public string DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string SendState {
            get {
                return this.sendStateField;
            }
            set {
                this.sendStateField = value;
            }
        }
        
        public string CheckState {
            get {
                return this.checkStateField;
            }
            set {
                this.checkStateField = value;
            }
        }
        
        public string SendUserId {
            get {
                return this.sendUserIdField;
            }
            set {
                this.sendUserIdField = value;
            }
        }
        
        public string CheckUserId {
            get {
                return this.checkUserIdField;
            }
            set {
                this.checkUserIdField = value;
            }
        }
        
        public string UncheckUserId {
            get {
                return this.uncheckUserIdField;
            }
            set {
                this.uncheckUserIdField = value;
            }
        }
        
        public string CancelUserId {
            get {
                return this.cancelUserIdField;
            }
            set {
                this.cancelUserIdField = value;
            }
        }
        
        public System.DateTime SendTime {
            get {
                return this.sendTimeField;
            }
            set {
                this.sendTimeField = value;
            }
        }
        
        public System.DateTime CheckTime {
            get {
                return this.checkTimeField;
            }
            set {
                this.checkTimeField = value;
            }
        }
        
        public System.DateTime UncheckTime {
            get {
                return this.uncheckTimeField;
            }
            set {
                this.uncheckTimeField = value;
            }
        }
        
        public System.DateTime CancelTime {
            get {
                return this.cancelTimeField;
            }
            set {
                this.cancelTimeField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string Batch {
            get {
                return this.batchField;
            }
            set {
                this.batchField = value;
            }
        }
        
        public string DownLoadStatus {
            get {
                return this.downLoadStatusField;
            }
            set {
                this.downLoadStatusField = value;
            }
        }
        
        public string PlayerName {
            get {
                return this.playerNameField;
            }
            set {
                this.playerNameField = value;
            }
        }
        
        public ProgramModel Program {
            get {
                return this.programField;
            }
            set {
                this.programField = value;
            }
        }
        
        public string ResetTimes {
            get {
                return this.resetTimesField;
            }
            set {
                this.resetTimesField = value;
            }
        }
        
        public string Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        public string isProgramAlreadySend {
            get {
                return this.isProgramAlreadySendField;
            }
            set {
                this.isProgramAlreadySendField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SchedulingContentModel {
        
        private string idField;
        
        private string nameField;
        
        private string programIdField;
        
        private string schedulingIdField;
        
        private System.DateTime beginTimeField;
        
        private System.DateTime endTimeField;
        
        private System.DateTime dateField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string ProgramId {
            get {
                return this.programIdField;
            }
            set {
                this.programIdField = value;
            }
        }
        
        public string SchedulingId {
            get {
                return this.schedulingIdField;
            }
            set {
                this.schedulingIdField = value;
            }
        }
        
        public System.DateTime BeginTime {
            get {
                return this.beginTimeField;
            }
            set {
                this.beginTimeField = value;
            }
        }
        
        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlayerAttributeModel {
        
        private string idField;
        
        private string playerIdField;
        
        private string nameField;
        
        private string valueField;
        
        private string remarkField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string PlayerId {
            get {
                return this.playerIdField;
            }
            set {
                this.playerIdField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PlayerModel {
        
        private string idField;
        
        private string nameField;
        
        private string deviceIdField;
        
        private System.DateTime createTimeField;
        
        private System.DateTime refreshTimeField;
        
        private uint stateField;
        
        private PlayerAttributeModel[] attributesField;
        
        private int variationField;
        
        private string sDInfoField;
        
        private System.DateTime sDTimeField;
        
        private int screenStateField;
        
        private System.DateTime screenTimeField;
        
        private string sysDateTimeField;
        
        private string setScreenTimeField;
        
        private string setMachineTimeField;
        
        private string exeScreenTimeField;
        
        private string exeMachineTimeField;
        
        private string sysMemoryField;
        
        private string sysCPUField;
        
        private string sysSDField;
        
        private string bk1Field;
        
        private string bk2Field;
        
        private string bk3Field;
        
        private string updateStateField;
        
        private string playerplatformField;
        
        private string playerprograminfoField;
        
        private string playerdownloadinfoField;
        
        private string playerscreeninfoField;
        
        private string versionField;
        
        private string receiver_versionField;
        
        private string lastonlinetimeField;
        
        private string macField;
        
        private string player_local_ipField;
        
        private string player_network_ipField;
        
        private string server_ipField;
        
        private string playersystemruntimeField;
        
        private string network_statuField;
        
        private string downloadthresholdField;
        
        private string downloadtimeField;
        
        private string registeredField;
        
        private string uptimeField;
        
        private string switchField;
        
        private string remarkField;
        
        private string passwordField;

        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public System.DateTime CreateTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }
        
        public System.DateTime RefreshTime {
            get {
                return this.refreshTimeField;
            }
            set {
                this.refreshTimeField = value;
            }
        }
        
        public uint State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public PlayerAttributeModel[] Attributes {
            get {
                return this.attributesField;
            }
            set {
                this.attributesField = value;
            }
        }
        
        public int Variation {
            get {
                return this.variationField;
            }
            set {
                this.variationField = value;
            }
        }
        
        public string SDInfo {
            get {
                return this.sDInfoField;
            }
            set {
                this.sDInfoField = value;
            }
        }
        
        public System.DateTime SDTime {
            get {
                return this.sDTimeField;
            }
            set {
                this.sDTimeField = value;
            }
        }
        
        public int ScreenState {
            get {
                return this.screenStateField;
            }
            set {
                this.screenStateField = value;
            }
        }
        
        public System.DateTime ScreenTime {
            get {
                return this.screenTimeField;
            }
            set {
                this.screenTimeField = value;
            }
        }
        
        public string SysDateTime {
            get {
                return this.sysDateTimeField;
            }
            set {
                this.sysDateTimeField = value;
            }
        }
        
        public string SetScreenTime {
            get {
                return this.setScreenTimeField;
            }
            set {
                this.setScreenTimeField = value;
            }
        }
        
        public string SetMachineTime {
            get {
                return this.setMachineTimeField;
            }
            set {
                this.setMachineTimeField = value;
            }
        }
        
        public string ExeScreenTime {
            get {
                return this.exeScreenTimeField;
            }
            set {
                this.exeScreenTimeField = value;
            }
        }
        
        public string ExeMachineTime {
            get {
                return this.exeMachineTimeField;
            }
            set {
                this.exeMachineTimeField = value;
            }
        }
        
        public string SysMemory {
            get {
                return this.sysMemoryField;
            }
            set {
                this.sysMemoryField = value;
            }
        }
        
        public string SysCPU {
            get {
                return this.sysCPUField;
            }
            set {
                this.sysCPUField = value;
            }
        }
        
        public string SysSD {
            get {
                return this.sysSDField;
            }
            set {
                this.sysSDField = value;
            }
        }
        
        public string bk1 {
            get {
                return this.bk1Field;
            }
            set {
                this.bk1Field = value;
            }
        }
        
        public string bk2 {
            get {
                return this.bk2Field;
            }
            set {
                this.bk2Field = value;
            }
        }
        
        public string bk3 {
            get {
                return this.bk3Field;
            }
            set {
                this.bk3Field = value;
            }
        }
        
        public string UpdateState {
            get {
                return this.updateStateField;
            }
            set {
                this.updateStateField = value;
            }
        }
        
        public string playerplatform {
            get {
                return this.playerplatformField;
            }
            set {
                this.playerplatformField = value;
            }
        }
        
        public string playerprograminfo {
            get {
                return this.playerprograminfoField;
            }
            set {
                this.playerprograminfoField = value;
            }
        }
        
        public string playerdownloadinfo {
            get {
                return this.playerdownloadinfoField;
            }
            set {
                this.playerdownloadinfoField = value;
            }
        }
        
        public string playerscreeninfo {
            get {
                return this.playerscreeninfoField;
            }
            set {
                this.playerscreeninfoField = value;
            }
        }
        
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string receiver_version {
            get {
                return this.receiver_versionField;
            }
            set {
                this.receiver_versionField = value;
            }
        }
        
        public string lastonlinetime {
            get {
                return this.lastonlinetimeField;
            }
            set {
                this.lastonlinetimeField = value;
            }
        }
        
        public string mac {
            get {
                return this.macField;
            }
            set {
                this.macField = value;
            }
        }
        
        public string player_local_ip {
            get {
                return this.player_local_ipField;
            }
            set {
                this.player_local_ipField = value;
            }
        }
        
        public string player_network_ip {
            get {
                return this.player_network_ipField;
            }
            set {
                this.player_network_ipField = value;
            }
        }
        
        public string server_ip {
            get {
                return this.server_ipField;
            }
            set {
                this.server_ipField = value;
            }
        }
        
        public string playersystemruntime {
            get {
                return this.playersystemruntimeField;
            }
            set {
                this.playersystemruntimeField = value;
            }
        }
        
        public string network_statu {
            get {
                return this.network_statuField;
            }
            set {
                this.network_statuField = value;
            }
        }
        
        public string downloadthreshold {
            get {
                return this.downloadthresholdField;
            }
            set {
                this.downloadthresholdField = value;
            }
        }
        
        public string downloadtime {
            get {
                return this.downloadtimeField;
            }
            set {
                this.downloadtimeField = value;
            }
        }
        
        public string registered {
            get {
                return this.registeredField;
            }
            set {
                this.registeredField = value;
            }
        }
        
        public string uptime {
            get {
                return this.uptimeField;
            }
            set {
                this.uptimeField = value;
            }
        }
        
        public string @switch {
            get {
                return this.switchField;
            }
            set {
                this.switchField = value;
            }
        }
        
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResourceModel {
        
        private long idField;
        
        private string nameField;
        
        private string pathField;
        
        private long sizeField;
        
        private string extensionField;
        
        private string categoryField;
        
        private string hashField;
        
        private System.DateTime modifyTimeField;
        
        private string modifyUserField;
        
        private decimal durationField;
        
        private int stateField;
        
        public long Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        public long Size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public string Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        public string Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }
        
        public string Hash {
            get {
                return this.hashField;
            }
            set {
                this.hashField = value;
            }
        }
        
        public System.DateTime ModifyTime {
            get {
                return this.modifyTimeField;
            }
            set {
                this.modifyTimeField = value;
            }
        }
        
        public string ModifyUser {
            get {
                return this.modifyUserField;
            }
            set {
                this.modifyUserField = value;
            }
        }
        
        public decimal Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public int State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CacheServerModel {
        
        private string idField;
        
        private string ipField;
        
        private int portField;
        
        private string nameField;
        
        private string remarkField;
        
        private string lastModifiedUserField;
        
        private System.DateTime lastModifiedTimeField;
        
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public string Ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
        
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        public string LastModifiedUser {
            get {
                return this.lastModifiedUserField;
            }
            set {
                this.lastModifiedUserField = value;
            }
        }
        
        public System.DateTime LastModifiedTime {
            get {
                return this.lastModifiedTimeField;
            }
            set {
                this.lastModifiedTimeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ResponseModel {
        
        private object firstField;
        
        private object secondField;
        
        private object thirdField;
        
        private object fourthField;
        
        private object fifthField;
        
        public object First {
            get {
                return this.firstField;
            }
            set {
                this.firstField = value;
            }
        }
        
        public object Second {
            get {
                return this.secondField;
            }
            set {
                this.secondField = value;
            }
        }
        
        public object Third {
            get {
                return this.thirdField;
            }
            set {
                this.thirdField = value;
            }
        }
        
        public object Fourth {
            get {
                return this.fourthField;
            }
            set {
                this.fourthField = value;
            }
        }
        
        public object Fifth {
            get {
                return this.fifthField;
            }
            set {
                this.fifthField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.displayvendor.example")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SysConfigModel {
        
        private string tagKeyField;
        
        private string valueField;
        
        private string nameField;
        
        private string stateField;
        
        private string remarkField;
        
        private System.DateTime createTimeField;
        
        private System.DateTime modifyTimeField;
        
        private string createUserIdField;
        
        private string modifyUserIdField;
        
        public string TagKey {
            get {
                return this.tagKeyField;
            }
            set {
                this.tagKeyField = value;
            }
        }
        
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        public string Remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        public System.DateTime CreateTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }
        
        public System.DateTime ModifyTime {
            get {
                return this.modifyTimeField;
            }
            set {
                this.modifyTimeField = value;
            }
        }
        
        public string CreateUserId {
            get {
                return this.createUserIdField;
            }
            set {
                this.createUserIdField = value;
            }
        }
        
        public string ModifyUserId {
            get {
                return this.modifyUserIdField;
            }
            set {
                this.modifyUserIdField = value;
            }
        }
    }
    #pragma warning restore 1591
}

#pragma warning disable 1591

namespace DBServiceClient.DBClient {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ny_UploadLoadGroupCountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ny_UploadLoadGroupCountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ny_UploadLoadGroupStructCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal ny_UploadLoadGroupStructCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}

#pragma warning restore 1591
