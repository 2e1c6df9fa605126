/*
 * Unit tests of the LED library. They cover the control factory that maps a firm to its control
 * class, LedConfig reading and writing Leds.xml, and ParseUtil conversions. ParseUtil turns IP,
 * MAC and screen-name text into bytes and back, and moves values between an LEDModel's name=value
 * attributes and LedCommon.LedParam. Model builds the attribute-bearing LEDModel used here and by
 * the player and plug-in tests.
 */
using System;
using System.IO;
using System.Linq;
using RendaDex.Media.Constant;
using RendaDex.Media.LED;
using RendaDex.Media.LED.Control.Impl;
using RendaDex.Media.LED.Utils;
using RendaDex.Media.Model.DB;
using Xunit;

namespace RendaDex.Tests.LED
{
    public class LedLibraryTests
    {
        [Theory]
        [InlineData(LedFirm.shizhan_vs, typeof(VisionShowLEDControl))]
        [InlineData(LedFirm.shizhan_vs2010, typeof(VisionShowLED2010Control))]
        public void FactoryGivesTheControlOfEachFirm(LedFirm firm, Type control)
        {
            // Each listed firm yields its own control class.
            Assert.IsType(control, LEDControlFactory.GetControlByType(firm));
        }

        [Fact]
        public void FactoryRefusesAnyOtherFirmNamingIt()
        {
            // Any other enum value raises ExSys, whose message contains the number.
            var error = Assert.Throws<ExSys>(() => LEDControlFactory.GetControlByType((LedFirm)7));
            Assert.Contains("7", error.Message);
        }

        [Fact]
        public void LedConfigReadsLedsXmlAndWritesItBack()
        {
            // LedConfig reads BaseDirectory + "Leds.xml"; the test runner's domain under Mono has a
            // BaseDirectory without its final separator, so the shipped file is put where it looks.
            string shippedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Leds.xml");
            // When BaseDirectory already ends with a separator, this path and shippedFile are the
            // same file.
            string file = AppDomain.CurrentDomain.BaseDirectory + "Leds.xml";
            // The shipped bytes are kept so the finally block can restore the file the test
            // rewrites.
            byte[] shipped = File.ReadAllBytes(shippedFile);
            File.WriteAllBytes(file, shipped);
            try
            {
                var config = new LedConfig();
                // LedParam is compared as a whole, so every field is checked against the shipped
                // file's values.
                Assert.Equal(new LedCommon.LedParam { width = 128, height = 32, ip = "127.0.0.1", baudrate = BaudRate.SBR_57600, comPort = 1, address = 1,
                    speed = 3, localPort = 5005, rmtPort = 5006, bright = 8, ledFirm = LedFirm.shizhan_vs }, config.GetLedParams());
                Assert.Equal("LED1", config.GetParam(LedConfig.NAME));
                Assert.False(config.IsShouldUp);
                // An unknown parameter name reads as an empty string rather than failing.
                Assert.Equal("", config.GetParam("unknown"));

                var changed = new LedCommon.LedParam { width = 64, height = 16, ip = "127.0.0.2", baudrate = BaudRate.SBR_9600, comPort = 2, address = 3,
                    speed = 4, localPort = 6005, rmtPort = 6006, bright = 9, ledFirm = LedFirm.shizhan_vs2010 };
                config.SetLedParams(changed);
                config.IsShouldUp = true;
                // Setting an unknown parameter is accepted but not stored, as the reread below
                // shows.
                config.SetParam("unknown", "x");

                // A second LedConfig reads the file again, proving the setters wrote to disk and
                // not only to memory.
                var reread = new LedConfig();
                Assert.Equal(changed, reread.GetLedParams());
                Assert.True(reread.IsShouldUp);
                Assert.Equal("", reread.GetParam("unknown"));
            }
            finally
            {
                File.WriteAllBytes(shippedFile, shipped);
                // The extra copy is deleted only when it is a file distinct from the shipped one.
                if (file != shippedFile)
                    File.Delete(file);
            }
        }

        [Fact]
        public void IpAndMacTextToBytesAndBack()
        {
            byte[] ip, mac;
            string ipText, macText;

            // Surrounding spaces are trimmed before parsing.
            Assert.True(ParseUtil.IPToByte(" 127.0.10.255 ", out ip));
            Assert.True(ParseUtil.ByteToIP(ip, out ipText));
            // Hex digits of either case are accepted in the MAC, and ByteToMac writes them back in
            // lower case with hyphens.
            Assert.True(ParseUtil.MacToByte("00-1a-2B-3c-4d-FF", out mac));
            Assert.True(ParseUtil.ByteToMac(mac, out macText));

            Assert.Equal(new byte[] { 127, 0, 10, 255 }, ip);
            Assert.Equal("127.0.10.255", ipText);
            Assert.Equal(new byte[] { 0, 0x1a, 0x2b, 0x3c, 0x4d, 0xff }, mac);
            Assert.Equal("00-1a-2b-3c-4d-ff", macText);
        }

        [Fact]
        public void BadIpOrMacIsRefused()
        {
            byte[] bytes;
            string text;
            // Fewer than four parts, or an empty part, makes IPToByte fail.
            Assert.False(ParseUtil.IPToByte("1.2.3", out bytes));
            Assert.False(ParseUtil.IPToByte("1.2..4", out bytes));
            // Colons as separators, or a digit that is not hex, make MacToByte fail.
            Assert.False(ParseUtil.MacToByte("00:1a:2b:3c:4d:5e", out bytes));
            Assert.False(ParseUtil.MacToByte("00-1g-2b-3c-4d-5e", out bytes));
            // Wrong byte counts fail: an IP needs four bytes and a MAC six.
            Assert.False(ParseUtil.ByteToIP(new byte[3], out text));
            Assert.False(ParseUtil.ByteToMac(new byte[5], out text));
            // On failure the text out parameter is set to an empty string.
            Assert.Equal("", text);
        }

        [Fact]
        public void ModelAttributesToLedParamAndBack()
        {
            // Attribute names are lower case; channelingno becomes comPort, model becomes ledFirm,
            // remoteport becomes rmtPort, and the device id becomes name.
            var model = Model("dev1", "ip=127.0.0.1", "width=64", "height=16", "bright=5", "address=2", "speed=4", "baudrate=115200",
                "channelingno=3", "localport=5005", "model=shizhan_vs2010", "remoteport=5006");
            var param = new LedCommon.LedParam();
            ParseUtil.ParseLedParam(model, ref param);
            var back = new LEDModel();
            // LoadLEDAttr writes the param back as attributes; each source attribute then reads
            // back with the same value text, baud rate 115200 included.
            ParseUtil.LoadLEDAttr(param, ref back);

            Assert.Equal(new LedCommon.LedParam { name = "dev1", ip = "127.0.0.1", width = 64, height = 16, bright = 5, address = 2, speed = 4,
                baudrate = BaudRate.SBR_115200, comPort = 3, localPort = 5005, ledFirm = LedFirm.shizhan_vs2010, rmtPort = 5006 }, param);
            Assert.Equal(model.Attributes.Select(a => a.Value), model.Attributes.Select(a => back.GetAttributeValueByName(a.Name)));
        }

        [Theory]
        [InlineData("4800", BaudRate.SBR_57600)]
        [InlineData(" ", BaudRate.SBR_115200)]
        public void BaudRateMatchesTheFirstNameHoldingItElse57600AndBlankKeepsIt(string value, BaudRate expected)
        {
            // The preset of SBR_115200 shows what parsing changes: "4800" ends as SBR_57600, while
            // a blank value leaves the preset untouched.
            var param = new LedCommon.LedParam { baudrate = BaudRate.SBR_115200 };
            ParseUtil.ParseLedParam(Model("dev1", "baudrate=" + value), ref param);
            Assert.Equal(expected, param.baudrate);
        }

        [Theory]
        [InlineData("LED-01", "LED-01")]
        [InlineData("A-name-of-forty-characters-long-screen!!", "A-name-of-forty-characters-long-")]
        public void ScreenNameToThirtyTwoBytesAndBack(string name, string expected)
        {
            byte[] bytes;
            string back;
            // The name is written into a 32-byte buffer and cut to fit, so the 40-character name
            // comes back as its first 32 characters and a short name comes back without padding.
            ParseUtil.ParseNameByte(name, out bytes);
            ParseUtil.ParseLedName(bytes, out back);

            Assert.Equal(32, bytes.Length);
            Assert.Equal(expected, back);
        }

        internal static LEDModel Model(string deviceId, params string[] attributes)
        {
            var model = new LEDModel { DeviceId = deviceId };
            foreach (string attribute in attributes)
            {
                // Each "name=value" entry becomes one attribute; only the first two parts of the
                // split are used.
                string[] pair = attribute.Split('=');
                model.Attributes.Add(new LEDAttributeModel { Name = pair[0], Value = pair[1] });
            }
            return model;
        }
    }
}
