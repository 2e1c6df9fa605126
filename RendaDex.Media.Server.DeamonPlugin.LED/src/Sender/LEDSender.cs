/*
 * Carries out LED operations by forwarding the request to the host server over ServerTool.Transit,
 * attaching extra data where the operation needs it. Program sync first collects the picture files
 * the program XML refers to, reads them from below the folder given in Remark, and sends their
 * bytes along with the request. Switch-time requests take the autopower attribute from the stored
 * device model, so LEDModel must be set before that call. The rest forward the request unchanged
 * or return null.
 */
using System;
using System.Collections.Generic;
using RendaDex.Media.Model.DB;
using RendaDex.Media.Validation;
using System.Net.Sockets;
using RendaDex.Media.Model.NetWork;
using RendaDex.Media.Serialization;
using RendaDex.Media.Model.NetWork.Filter;
using RendaDex.Media.Serialization.SerializableModel;
using System.IO;
using RendaDex.Media.Model;
using RendaDex.Media.Server.DeamonPlugin.LED.Utilities;

namespace RendaDex.Media.Server.DeamonPlugin.LED.Sender
{
    /// <summary>
    /// Has the same members as ILEDSender but does not declare that interface.
    /// </summary>
    public class LEDSender
    {
        private LEDModel ledModel;
        public LEDSender(LEDModel ledModel)
        {
            this.ledModel = ledModel;
        }

        /// <summary>
        /// 修改LED数据
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel ChangeLEDInfo(TransitRequestModel transitRequestModel)
        {
            try
            {
                // Any failure in the server round trip becomes a null result instead of an
                // exception.
                return ServerTool.Transit(transitRequestModel);
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// 同步节目
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel SynchronizeProgram(TransitRequestModel transitRequestModel)
        {
            try
            {
                // Remark is the base folder for the program's files and Content holds the program
                // XML whose picture sources are listed here.
                List<string> fileNames = LEDProgramHelper.FindFileNames(transitRequestModel.Content);
                Dictionary<string, byte[]> fileContents = new Dictionary<string, byte[]>();
                foreach (string src in fileNames)
                {
                    // Joins the base folder and the source, turning forward slashes into
                    // backslashes: Remark "D:\prog" with source "/img/a.jpg" gives
                    // "D:\prog\img\a.jpg", so Remark is expected to end without a separator.
                    string fileName = transitRequestModel.Remark + src.Replace("/", @"\");
                    // Sources that resolve outside the base folder or that do not exist are left
                    // out without any report.
                    if (IsUnderFolder(transitRequestModel.Remark, fileName) && File.Exists(fileName))
                    {
                        byte[] content = File.ReadAllBytes(fileName);
                        // Keyed by the source as written in the XML, not by the disk path;
                        // FindFileNames already removes duplicates, so Add does not meet a
                        // repeated key.
                        fileContents.Add(src, content);
                    }
                }
                // The file map travels serialized in ImageData, so the server receives program
                // text and file bytes in one request.
                transitRequestModel.ImageData = ObjectHelper.SerializeObject(fileContents);

                return ServerTool.Transit(transitRequestModel);
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Resolves both paths to full form and checks that the file path starts with the folder
        /// path plus a separator, ignoring case. The trailing separator keeps "D:\prog2\x" from
        /// matching the folder "D:\prog", and ".." segments are resolved first, so "D:\prog\..\x"
        /// fails the test. An empty folder means the current directory; any path error yields
        /// false.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string fileName)
        {
            try
            {
                string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    root += Path.DirectorySeparatorChar;
                }
                string full = Path.GetFullPath(fileName);
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// 关机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel Shutdown(TransitRequestModel transitRequestModel)
        {           
            return ServerTool.Transit(transitRequestModel);
        }

        /// <summary>
        /// 开机
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel Startup(TransitRequestModel transitRequestModel)
        {
            return ServerTool.Transit(transitRequestModel);
        }

        /// <summary>
        /// 校时
        /// </summary>
        /// <param name="transitRequestModel"></param>
        public TransitResponseModel AdjustTime(TransitRequestModel transitRequestModel)
        {
            return ServerTool.Transit(transitRequestModel);
        }

        public LEDModel LEDModel
        {
            get
            {
                return this.ledModel;
            }
            set
            {
                this.ledModel = value;
            }
        }

        public LEDModel OpenConnection(TransitRequestModel transitRequestModel)
        {
            return null;
        }

        public TransitResponseModel Debug(TransitRequestModel transitRequestModel)
        {
            return null;
        }

        public TransitResponseModel SetSwitchTime(TransitRequestModel transitRequestModel)
        {
            // Looks up the attribute whose name is the lowercased AUTOPOWER enum name and passes
            // its value to the server as Content, replacing whatever the request carried.
            string autopower = this.ledModel.GetAttributeValueByName(AttributeType.AUTOPOWER.ToString().ToLower());
            transitRequestModel.Content = autopower;
            return ServerTool.Transit(transitRequestModel);
        }

        public TransitResponseModel SendTextToLED(TransitRequestModel transitRequestModel)
        {
            return null;
        }
    }
}
