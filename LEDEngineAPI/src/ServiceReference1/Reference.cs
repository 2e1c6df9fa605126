namespace LEDEngineAPI.ServiceReference1 {
    using System.Runtime.Serialization;
    using System;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="program_File_content", Namespace="http://schemas.datacontract.org/2004/07/LEDEngine")]
    [System.SerializableAttribute()]
    public partial class program_File_content : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] ContentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SrcField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Content {
            get {
                return this.ContentField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentField, value) != true)) {
                    this.ContentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Src {
            get {
                return this.SrcField;
            }
            set {
                if ((object.ReferenceEquals(this.SrcField, value) != true)) {
                    this.SrcField = value;
                    this.RaisePropertyChanged("Src");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.ILEDEngineContract")]
    public interface ILEDEngineContract {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/ServerTime", ReplyAction="http://tempuri.org/ILEDEngineContract/ServerTimeResponse")]
        string ServerTime();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/AddProgram", ReplyAction="http://tempuri.org/ILEDEngineContract/AddProgramResponse")]
        bool AddProgram(out string message, string ledXml, string programXml, program_File_content[] contents);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/AddProgram6Q1", ReplyAction="http://tempuri.org/ILEDEngineContract/AddProgram6Q1Response")]
        bool AddProgram6Q1(out string message, string ledXml, string programXml, program_File_content[] contents);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/AddTimingProgram", ReplyAction="http://tempuri.org/ILEDEngineContract/AddTimingProgramResponse")]
        bool AddTimingProgram(out string msg, string ledxml, string programxml, System.DateTime time);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/SetTimingProgram", ReplyAction="http://tempuri.org/ILEDEngineContract/SetTimingProgramResponse")]
        bool SetTimingProgram(out string msg, string xml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/GetTimingTasks", ReplyAction="http://tempuri.org/ILEDEngineContract/GetTimingTasksResponse")]
        string GetTimingTasks();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/GetScreenStatus", ReplyAction="http://tempuri.org/ILEDEngineContract/GetScreenStatusResponse")]
        bool GetScreenStatus(out string message, string ledXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/SendScreenInfo", ReplyAction="http://tempuri.org/ILEDEngineContract/SendScreenInfoResponse")]
        bool SendScreenInfo(out string message, string ledXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/PowerOn", ReplyAction="http://tempuri.org/ILEDEngineContract/PowerOnResponse")]
        bool PowerOn(out string message, string ledXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/PowerOff", ReplyAction="http://tempuri.org/ILEDEngineContract/PowerOffResponse")]
        bool PowerOff(out string message, string ledXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/ResizeTime", ReplyAction="http://tempuri.org/ILEDEngineContract/ResizeTimeResponse")]
        bool ResizeTime(out string message, string ledXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/SetScreenTimerPowerOnOff", ReplyAction="http://tempuri.org/ILEDEngineContract/SetScreenTimerPowerOnOffResponse")]
        bool SetScreenTimerPowerOnOff(out string message, string ledXml, string timerPower);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ILEDEngineContract/SetScreenCancelTimerPowerOnOff", ReplyAction="http://tempuri.org/ILEDEngineContract/SetScreenCancelTimerPowerOnOffResponse")]
        bool SetScreenCancelTimerPowerOnOff(out string message, string ledXml);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LEDEngineContractClient : System.ServiceModel.ClientBase<ILEDEngineContract>, LEDEngineAPI.ServiceReference1.ILEDEngineContract {
        
        public LEDEngineContractClient() {
        }
        
        public LEDEngineContractClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LEDEngineContractClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LEDEngineContractClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LEDEngineContractClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string ServerTime() {
            return base.Channel.ServerTime();
        }
        
        public bool AddProgram(out string message, string ledXml, string programXml, program_File_content[] contents) {
            return base.Channel.AddProgram(out message, ledXml, programXml, contents);
        }
        
        public bool AddProgram6Q1(out string message, string ledXml, string programXml, program_File_content[] contents) {
            return base.Channel.AddProgram6Q1(out message, ledXml, programXml, contents);
        }
        
        public bool AddTimingProgram(out string msg, string ledxml, string programxml, System.DateTime time) {
            return base.Channel.AddTimingProgram(out msg, ledxml, programxml, time);
        }
        
        public bool SetTimingProgram(out string msg, string xml) {
            return base.Channel.SetTimingProgram(out msg, xml);
        }
        
        public string GetTimingTasks() {
            return base.Channel.GetTimingTasks();
        }
        
        public bool GetScreenStatus(out string message, string ledXml) {
            return base.Channel.GetScreenStatus(out message, ledXml);
        }
        
        public bool SendScreenInfo(out string message, string ledXml) {
            return base.Channel.SendScreenInfo(out message, ledXml);
        }
        
        public bool PowerOn(out string message, string ledXml) {
            return base.Channel.PowerOn(out message, ledXml);
        }
        
        public bool PowerOff(out string message, string ledXml) {
            return base.Channel.PowerOff(out message, ledXml);
        }
        
        public bool ResizeTime(out string message, string ledXml) {
            return base.Channel.ResizeTime(out message, ledXml);
        }
        
        public bool SetScreenTimerPowerOnOff(out string message, string ledXml, string timerPower) {
            return base.Channel.SetScreenTimerPowerOnOff(out message, ledXml, timerPower);
        }
        
        public bool SetScreenCancelTimerPowerOnOff(out string message, string ledXml) {
            return base.Channel.SetScreenCancelTimerPowerOnOff(out message, ledXml);
        }
    }
}
