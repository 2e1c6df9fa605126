// Stand-in for the register and trial keys of the server's licence check. The keys that check
// a registration code or a trial period cannot be had, so every check and every code is
// refused. The machine code is computed from this machine.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace RendaDex.Media.Validate
{
    public class ServerValidate
    {
        private static readonly ServerValidate instance = new ServerValidate();

        public static ServerValidate Instance()
        {
            return instance;
        }

        /// <summary>
        /// Where an accepted registration code would be kept, next to the server.
        /// </summary>
        public string RegisterFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mediaServer.regcode"); }
        }

        public bool ValidateRegister()
        {
            return false;
        }

        public bool ValidateTime(bool isRegister, int interval, ref int minutesLeft, ref string errorMessage)
        {
            minutesLeft = 0;
            errorMessage = "no trial key";
            return false;
        }

        public bool IsCanRegister()
        {
            return !File.Exists(RegisterFile);
        }

        public bool SetSignature(string registerCode)
        {
            return false;
        }

        /// <summary>
        /// The machine code: a SHA-256 of the machine's name, processor count and network
        /// addresses.
        /// </summary>
        public string GetSignature()
        {
            var addresses = NetworkInterface.GetAllNetworkInterfaces()
                .Where(item => item.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(item => item.GetPhysicalAddress().ToString())
                .OrderBy(address => address);
            var source = Environment.MachineName + "|" + Environment.ProcessorCount + "|" + string.Join(",", addresses);
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(source))).Replace("-", string.Empty);
            }
        }
    }
}
