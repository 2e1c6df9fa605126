/*
 * Reads a program definition in XML and returns the picture file sources it refers to. Every
 * element whose type attribute is ledpicture is visited, and the src attribute of each of its
 * direct item children is collected once, in first-seen order. Parse failures are swallowed, so
 * the senders always get a list, empty when the XML cannot be loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using RendaDex.Media.Serialization;
using RendaDex.Media.Model.NetWork;
using System.Net.Sockets;
using RendaDex.Media.Model.NetWork.Filter;
using RendaDex.Media.Serialization.SerializableModel;
using RendaDex.Media.Model;
using System.Windows.Forms;
using RendaDex.Media.NetWork;

namespace RendaDex.Media.Server.DeamonPlugin.LED.Utilities
{
    /// <summary>
    /// 节目文件解析
    /// </summary>
    public static class LEDProgramHelper
    {
        public static List<string> FindFileNames(string programXml)
        {            
            List<string> result = new List<string>();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities named in the XML are not fetched
                // while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(programXml);                

                // The leading double slash matches element nodes at any depth, not only under the
                // root.
                XmlNodeList nodes = xmlDoc.SelectNodes("//element[@type='ledpicture']");
                foreach (XmlNode node in nodes)
                {
                    // Only direct children named item count; deeper item nodes are not searched.
                    XmlNodeList itemNodes = node.SelectNodes("item");
                    foreach (XmlNode item in itemNodes)
                    {
                        if (item.Attributes["src"] != null)
                        {
                            string fileName = item.Attributes["src"].Value;
                            // Duplicates are dropped so each file is read and sent once: two items
                            // both pointing at "a.jpg" give one entry.
                            if (!result.Contains(fileName)) { result.Add(fileName); }
                        }
                    }

                }
            }
            catch { }

            return result;
        }

    }
}
