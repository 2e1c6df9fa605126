// Stand-in for the LED engine service: the host that drives the LED screens, which LEDEngineAPI's
// LEDEngineWCF reaches over net.tcp. It serves LEDEngineAPI's ILEDEngineContract on 127.0.0.1, checks what
// it is sent (the screen in the form of Leds.xml, root/led with a name; the program XML and the
// pictures it names), keeps it per screen (program, pictures, power state, time set, power timer)
// and timing tasks, and answers from that.
// Start: mono stubs/LEDEngine/bin/Debug/net48/LEDEngine.exe [address]; it runs until stopped. With
// no address it listens on the one that RendaDex.Media.LED's callers reach, LEDEngineAddress of
// RendaDex.Media.LED.dll.config, read as RendaDex.Media.LED's VisionShowLEDControl reads it.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;
using LEDEngineAPI.ServiceReference1;
using RendaDex.Media.LED.Control.Impl;

namespace RendaDex.Stubs.LEDEngine
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class LEDEngineService : ILEDEngineContract
    {
        /// <summary>What the engine keeps of one screen.</summary>
        public class Screen
        {
            public XElement Led;
            public string Program;
            public Dictionary<string, byte[]> Pictures = new Dictionary<string, byte[]>();
            public bool Power;
            public DateTime? Time;
            public string TimerPower;
        }

        /// <summary>The screens by name.</summary>
        public readonly Dictionary<string, Screen> Screens = new Dictionary<string, Screen>();

        private XElement tasks = new XElement("tasks");

        public static ServiceHost Start(string address)
        {
            NetTcpBinding binding = new NetTcpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            ServiceHost host = new ServiceHost(new LEDEngineService());
            host.AddServiceEndpoint(typeof(ILEDEngineContract), binding, address);
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0]
                : ConfigurationManager.OpenExeConfiguration(typeof(VisionShowLEDControl).Assembly.Location).AppSettings.Settings["LEDEngineAddress"].Value;
            Start(address);
            Console.WriteLine("LED engine stand-in listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }

        public string ServerTime()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public bool AddProgram(out string message, string ledXml, string programXml, program_File_content[] contents)
        {
            return Do(out message, ledXml, true, screen =>
            {
                Dictionary<string, byte[]> pictures = (contents ?? new program_File_content[0]).ToDictionary(c => c.Src, c => c.Content);
                string[] missing = XDocument.Parse(programXml).XPathSelectElements("//element[@type='ledpicture']/item[@src]")
                    .Select(item => item.Attribute("src").Value).Where(src => !pictures.ContainsKey(src) || pictures[src] == null).ToArray();
                if (missing.Length > 0)
                    throw new ArgumentException("pictures not sent: " + string.Join(", ", missing));
                screen.Program = programXml;
                screen.Pictures = pictures;
                return "program with " + pictures.Count + " pictures on " + Name(screen);
            });
        }

        public bool AddProgram6Q1(out string message, string ledXml, string programXml, program_File_content[] contents)
        {
            return AddProgram(out message, ledXml, programXml, contents);
        }

        public bool AddTimingProgram(out string msg, string ledxml, string programxml, DateTime time)
        {
            return Do(out msg, ledxml, true, screen =>
            {
                lock (Screens)
                    tasks.Add(new XElement("task", new XAttribute("screen", Name(screen)), new XAttribute("time", time), XElement.Parse(programxml)));
                return "program timed for " + time;
            });
        }

        public bool SetTimingProgram(out string msg, string xml)
        {
            try
            {
                XElement parsed = XElement.Parse(xml);
                lock (Screens)
                    tasks = parsed;
                msg = parsed.Elements().Count() + " timing tasks";
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        public string GetTimingTasks()
        {
            lock (Screens)
                return tasks.ToString();
        }

        public bool GetScreenStatus(out string message, string ledXml)
        {
            return Do(out message, ledXml, false, screen =>
            {
                XElement led = new XElement(screen.Led);
                led.Add(new XElement("power", screen.Power ? 1 : 0), new XElement("time", screen.Time));
                return new XElement("root", led).ToString();
            });
        }

        public bool SendScreenInfo(out string message, string ledXml)
        {
            return Do(out message, ledXml, true, screen => "screen " + Name(screen) + " kept");
        }

        public bool PowerOn(out string message, string ledXml)
        {
            return Do(out message, ledXml, true, screen => { screen.Power = true; return Name(screen) + " on"; });
        }

        public bool PowerOff(out string message, string ledXml)
        {
            return Do(out message, ledXml, true, screen => { screen.Power = false; return Name(screen) + " off"; });
        }

        public bool ResizeTime(out string message, string ledXml)
        {
            return Do(out message, ledXml, true, screen => { screen.Time = DateTime.Now; return Name(screen) + " time set to " + screen.Time; });
        }

        public bool SetScreenTimerPowerOnOff(out string message, string ledXml, string timerPower)
        {
            return Do(out message, ledXml, true, screen =>
            {
                if (string.IsNullOrEmpty(timerPower))
                    throw new ArgumentException("no power timer");
                screen.TimerPower = timerPower;
                return Name(screen) + " power timer " + timerPower;
            });
        }

        public bool SetScreenCancelTimerPowerOnOff(out string message, string ledXml)
        {
            return Do(out message, ledXml, true, screen => { screen.TimerPower = null; return Name(screen) + " power timer cancelled"; });
        }

        private static string Name(Screen screen)
        {
            return (string)screen.Led.Element("name");
        }

        /// <summary>
        /// Finds the screen that ledXml names (root/led/name) and runs action on it. With keep, an
        /// unknown screen is added and the screen's description replaced by ledXml's.
        /// </summary>
        private bool Do(out string message, string ledXml, bool keep, Func<Screen, string> action)
        {
            try
            {
                XElement led = XElement.Parse(ledXml).Element("led");
                string name = led == null ? null : (string)led.Element("name");
                if (string.IsNullOrEmpty(name))
                    throw new ArgumentException("the screen has no root/led/name");
                lock (Screens)
                {
                    Screen screen;
                    if (!Screens.TryGetValue(name, out screen))
                    {
                        if (!keep)
                            throw new ArgumentException("unknown screen " + name);
                        Screens[name] = screen = new Screen();
                    }
                    if (keep)
                        screen.Led = led;
                    message = action(screen);
                }
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }
    }
}
