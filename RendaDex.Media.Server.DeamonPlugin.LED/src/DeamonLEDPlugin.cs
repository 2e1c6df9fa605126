/*
 * Serves LED control requests that arrive as framed messages on an accepted socket, and shows its
 * own activity in a read-only text box. Do unpacks the request and reads the LED description from
 * it. It rewrites the description's model attribute, picks a channeling or network sender from the
 * communicatemode attribute, and dispatches on the transit type. It then packs the sender's
 * response, or an error code, back onto the same socket. Start must run after PluginCore is set,
 * because it hands that core to ServerTool, which the channeling sender uses to reach the host
 * server. Output is the one path for all console text and for rolling it into daily log files.
 */
using System;
using RendaDex.Media.Server.PluginManager.Categories;
using RendaDex.Media.Server.PluginManager.Utilities;
using RendaDex.Media.Server.PluginManager.PluginDefine;
using System.Windows.Forms;
using RendaDex.Media.Server.PluginManager;
using System.Net.Sockets;
using RendaDex.Media.NetWork;
using RendaDex.Media.Localization;
using RendaDex.Media.Serialization;
using RendaDex.Media.Model;
using System.IO;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.Serialization.SerializableModel;
using RendaDex.Media.Model.DB;
using RendaDex.Media.LED.Player;
using RendaDex.Media.Server.DeamonPlugin.LED.Utilities;
using RendaDex.Media.Server.DeamonPlugin.LED.SendService;
using RendaDex.Media.Server.DeamonPlugin.LED.Sender.ShiZhanVS;
using RendaDex.Media.Server.DeamonPlugin.LED.Sender;
using RendaDex.Media.Validation;
using RendaDex.Media.Model.NetWork.Filter;
using RendaDex.Media.LED.Utils;

namespace RendaDex.Media.Server.DeamonPlugin.LED
{
    /// <summary>
    /// Holds one text box, one menu and one current sender per plugin instance; every request
    /// handled by Do replaces the sender.
    /// </summary>
    public class DeamonLEDPlugin : IDaemonPlugin, ITCPPlugin, IPlugin, ILogable, IMenuable, IOutputable
    {
        #region Private Members

        /// <summary>
        /// 插件数据
        /// </summary>
        private PluginCore pluginCore = null;

        /// <summary>
        /// Folder for the daily log files; while it is null or empty, Output writes no file and the
        /// text box is never trimmed.
        /// </summary>
        private string logPath;

        /// <summary>
        /// Top-level menu whose only drop-down entry is menuFlushLog.
        /// </summary>
        private ToolStripMenuItem menuMain;
        private ToolStripMenuItem menuFlushLog;

        /// <summary>
        /// Rebuilt on every call to Do, so it only holds the sender chosen for the latest request.
        /// </summary>
        private ILEDSender sender;

        #endregion

        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public DeamonLEDPlugin()
        {
            // The textBox field initializer runs before this constructor body, so the control
            // already exists here.
            this.textBox.Multiline = true;
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = ScrollBars.Vertical;
            this.menuMain = new ToolStripMenuItem();
            // The ampersand marks the following letter as the menu access key, so B becomes the
            // shortcut for this menu.
            this.menuMain.Text = this.Caption + "(&B)";
            this.menuFlushLog = new ToolStripMenuItem();
            this.menuFlushLog.Text = LocalizationManager.Get("FlushLog") + "(&F)";
            this.menuFlushLog.Click += new EventHandler(this.menuFlushLog_Click);
            this.menuMain.DropDownItems.Add(this.menuFlushLog);
        }

        #endregion

        #region IPlugin Members

        public void Start()
        {
            // The quiet overload only logs when asked, so a restart does not write the stop
            // message.
            this.Stop(false);
            // Stores the plugin core in a static field; every ServerTool.Transit call reads the
            // server's listen port from it, so Transit fails until this has run.
            ServerTool.Initial(this.pluginCore);
            this.Output("initialize LED", false);
        }

        /// <summary>
        /// 停止PLUGIN
        /// </summary>
        public void Stop()
        {
            this.Stop(true);            
        }

        /// <summary>
        /// Only writes the localized stop message when withLog is true; nothing else is released.
        /// </summary>
        private void Stop(bool withLog)
        {
            if (withLog)
            {
                this.Output(LocalizationManager.Get("StopTimeStartup"), false);
            }
        }

        /// <summary>
        /// 获取Pulgin 类型
        /// </summary>
        public int Type
        {
            get { return (int)TransitionType.LedManager;}
        }

        /// <summary>
        /// 消息名称
        /// </summary>
        public string MessageName
        {
            get { return "LED"; }
        }

        #endregion // END IPlugin Members

        #region 处理

        /// <summary>
        /// Finds the first attribute named "model" and overwrites its value with the shizhan_vs
        /// firm name; later attributes with the same name are left as they are, and a model with no
        /// such attribute is unchanged.
        /// </summary>
        private void tryChangedFirm(ref LEDModel ledModel)
        {
            foreach (LEDAttributeModel attribute in ledModel.Attributes)
            {
                if (attribute.Name.ToString() == "model")
                {
                    attribute.Value = RendaDex.Media.LED.LedFirm.shizhan_vs.ToString();//为使用雨诚板直接强制改厂商
                    break;
                }
            }
        }

        /// <summary>
        /// 处理socket连接
        /// </summary>
        /// <param name="accept">socket.</param>
        /// <param name="data">请求数据.该包的内容长度由socket自身再做约束</param>
        public void Do(Socket accept, byte[] data)
        {

            try
            {
                #region 解包
                TransitRequestModel transitRequestModel = MessageHelper.Unpack<TransitRequestModel>(data);

                // The LED description travels serialized inside the request's Data field and is
                // the model every sender below works on.
                LEDModel m = ObjectHelper.DeserializeObject<LEDModel>(transitRequestModel.Data);
                this.tryChangedFirm(ref m);
                // Only the exact lowercase value "channeling" selects the channeling sender; any
                // other value, including a missing attribute, falls to the network sender.
                if (m.GetAttributeValueByName("communicatemode") == "channeling")
                {
                    this.sender = new ShizhanVSChannelingSender(null);
                }
                else
                {
                    this.sender = new ShiZhanVSNetworkSender(null);
                }
                // Both senders are built with a null model, so this assignment must happen before
                // any sender method runs.
                this.sender.LEDModel = m;                
                                
                {
                    if (this.sender == null)
                    {
                        TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.ErrorDeviceNoMatchLed));
                    }
                }
                #endregion

                #region 处理
                TransitResponseModel transitResponseModel = null;
                // The transit type picks the sender operation; an unknown type leaves the response
                // null.
                switch (transitRequestModel.TransitType)
	            {
                    case (int)TransitionType.LedChangedInfo://修改数据
                        transitResponseModel = this.sender.ChangeLEDInfo(transitRequestModel);
                        break;
                    case (int)TransitionType.LedSyncProgram://同步节目
                       transitResponseModel = this.sender.SynchronizeProgram(transitRequestModel);
                       break;
                    case (int)TransitionType.LedOff://关机
                        transitResponseModel = this.sender.Shutdown(transitRequestModel);
                        break;
                    case (int)TransitionType.LedOpen://开机
                        transitResponseModel = this.sender.Startup(transitRequestModel);
                        break;
                    case (int)TransitionType.LedAdjustTime://校时
                        transitResponseModel = this.sender.AdjustTime(transitRequestModel);
                        break;
                    case (int)TransitionType.LedDebugProgram:
                        transitResponseModel = this.sender.Debug(transitRequestModel);
                        break;
                     case (int)TransitionType.LedOpenPower:
                        transitResponseModel = this.sender.SetSwitchTime(transitRequestModel);
                        break;
                    case (int)TransitionType.LedText:
                        transitResponseModel = this.sender.SendTextToLED(transitRequestModel);
                        break;
                    // Unlike the other cases, this one builds the response here: the sender
                    // returns the refreshed LED model, which is serialized back as Data, and Flag
                    // is set to YES only when a model came back.
                    case (int)TransitionType.LedOpenConnection:
                        //输入：LED
                        //输出：LED
                        transitResponseModel = new TransitResponseModel();
                        // Reuses m, so after this line it holds the sender's result instead of the
                        // request's model.
                        m = this.sender.OpenConnection(transitRequestModel);
                        if (m != null) { transitResponseModel.Flag = (int)ResponseFlag.YES; }
                        transitResponseModel.Data = ObjectHelper.SerializeObject(m);

                        break;
                    default:
                        break;
	            }

                this.Output(string.Format("发送完成{0}", transitResponseModel.Remark), false);
                #endregion

                // A response counts as success only if it exists and carries a non-zero Flag;
                // anything else is answered with ErrorInvokeSendService.
                if (transitResponseModel != null && transitResponseModel.Flag != 0)
                {
                    #region 返回信息
                    data = MessageHelper.Pack((int)TransitionType.LedResponse, transitResponseModel);
                    TCPSafeOperator.Send(accept, data);
                    #endregion
                }
                else
                {
                    // The failed response, which may be null, is still packed so the caller can
                    // read its Remark.
                    TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.ErrorInvokeSendService, transitResponseModel));
                }
            }
            catch (Exception ex)
            {
                // Any exception in unpacking, choosing the sender or the operation ends here; the
                // caller gets a bare error code and only the exception message reaches the
                // console.
                TCPSafeOperator.Send(accept, MessageHelper.Pack((int)TransitionType.ErrorInvokeSendService));
                this.Output(ex.Message, false);
            }
        }

        #endregion // END ITCPPlugin members

        #region IPugin Members

        /// <summary>
        /// pulgin cire
        /// </summary>
        public PluginCore PluginCore
        {
            set
            {
                this.pluginCore = value;
            }
            get
            {
                return this.pluginCore;
            }
        }

        /// <summary>
        /// OUtputConsole name
        /// </summary>
        public string Name
        {
            get { return "LED"; }
        }

        #endregion // END IPlugin

        #region IOutputable Menber
        
        /// <summary>
        /// 日志输出选项.log日志存放路径
        /// </summary>
        public string LogPath
        {
            get
            {
                return logPath;
            }
            set
            {
                logPath = value;
            }
        }

        /// <summary>
        /// 日志输出选项.刷新输出到日志或调度
        /// </summary>
        public void FlushLog()
        {
            // An empty message with saveAll true appends nothing and only moves the whole text box
            // into the log file.
            this.Output(string.Empty, true);
        }

        /// <summary>
        /// 主菜单栏
        /// </summary>
        public ToolStripMenuItem Menu
        {
            get
            {
                return this.menuMain;
            }
        }

        #region 菜单项点击事件

        private void menuSetting_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 菜单单击事件通知刷新日志
        /// </summary>
        /// <param name="sender">EventEventArgs.Empty</param>
        /// <param name="e"></param>
        private void menuFlushLog_Click(object sender, EventArgs e)
        {
            this.Output(string.Empty, true);
        }

        #endregion // END  http menu

        #endregion // END  IOutputable Menber

        #region IConsolePlugin

        /// <summary>
        /// Signature used to re-run Output on the text box's own thread through Invoke.
        /// </summary>
        private delegate void OutputHandler(string message, bool saveAll);
        private TextBox textBox = new TextBox();

        /// <summary>
        /// 控制台输出日志.refresh textbox outputContent
        /// </summary>
        public Control OutputControl
        {
            get
            {
                return this.textBox;
            }
        }

        /// <summary>
        /// OUtputConsole caption
        /// </summary>
        public string Caption
        {
            get { return LocalizationManager.Get("LED"); }
        }

        /// <summary>
        /// 输出日志刷新
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="saveAll">是否全部写入日志文件</param>
        private void Output(string message, bool saveAll)
        {
            // Controls may only be touched from their creating thread, so calls from socket
            // threads are marshalled through Invoke below.
            if (!this.textBox.InvokeRequired)
            {
                try
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        // Each non-empty message gets a timestamp prefix and a trailing CRLF, so
                        // every entry fills its own line in both the box and the file.
                        message = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
                        if (!message.EndsWith("\r\n"))
                            message += "\r\n";
                        this.textBox.AppendText(message);
                    }

                    // Log file name is LogPath, a backslash, the plugin Name, a dash and today's
                    // date, so each day goes to its own file.
                    if (!string.IsNullOrEmpty(this.LogPath))
                    {
                        string logFile = this.LogPath + @"\" + this.Name + "-" + DateTime.Now.ToString("yyyy-MM-dd") + ".log";
                        string flushContentLog = string.Empty;

                        // saveAll writes out and clears everything in the box, as FlushLog and the
                        // flush menu item request.
                        if (saveAll)
                        {
                            flushContentLog = this.textBox.Text;
                            this.textBox.Text = string.Empty;
                        }
                        else
                        {
                            // Without saveAll the box is trimmed only past 10000 characters: at
                            // 10500 characters the oldest 6000 go to the file and the newest 4500
                            // stay on screen.
                            if (this.textBox.Text.Length > 10000)
                            {
                                flushContentLog = this.textBox.Text.Substring(0, 6000);
                                this.textBox.Text = this.textBox.Text.Substring(6000);
                            }
                        }

                        // Creates the log folder on first use; when nothing was cut off, no file
                        // is touched.
                        if (!string.IsNullOrEmpty(flushContentLog))
                        {
                            string path = Path.GetDirectoryName(logFile);
                            if (!Directory.Exists(path))
                            {
                                Directory.CreateDirectory(path);
                            }

                            File.AppendAllText(logFile, flushContentLog);
                        }
                    }
                }
                catch { }
            }
            else
            {
                // Invoke blocks until the UI thread has run the same method with the same
                // arguments.
                this.textBox.Invoke(new OutputHandler(this.Output), message, saveAll);
            }
        }

        /// <summary>
        /// 控制台输出
        /// </summary>
        public Control Console
        {
            get
            {
                return this.textBox;
            }
        }

        #endregion // END ConsolePlugin Memebr
    }
}
