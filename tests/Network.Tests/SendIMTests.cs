/*
 * Checks the send-instant-message step and parts of the messaging library it uses. Line builds a
 * full step line around the given attributes, with a fixed user, an already encrypted password,
 * two recipients and a message. The step tests load it through the test host and inspect the
 * binder, sentence, errors and saved line. The library tests reach packet readers and a file
 * upload worker by type name through reflection on the library's assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BelveNex.Plugins;
using BelveNex.Plugins.Network.Actions;
using BelveNex.Plugins.Network.Binders.SendIM;
using StepHost;
using Synoren.IM.Yahoo;
using Xunit;

namespace Network.Tests
{
    public class SendIMTests
    {
        // "p" encrypted under the IM passphrase ("StaticPlugin"), as a step saved before holds it.
        const string Secret = "{AES}uvk3rAOeSkkHNKm+tazU8w==";

        static string Line(string attrs)
        {
            // Attributes passed in go right after ACTIVITY, so a round trip that keeps attribute
            // order can compare the whole line.
            return "<AMSENDIM ACTIVITY=\"sendim\" " + attrs + " USERNAME=\"a\" PASSWORD=\"" + Secret + "\" TO=\"b,c\" MESSAGE=\"hi\" />";
        }

        [Fact]
        public void SendLoadsDescribesAndSaves()
        {
            string line = Line("SERVICE=\"google\"");
            Step step = Host.Open(line);
            Assert.Equal("p", ((SendIMBinder)step.Binder).Password);
            Assert.Equal("Send instant message \"hi\" to \"b,c\" using GoogleTalk.", Host.Describe(step));
            // The three ActivityException codes must come in exactly this order.
            Assert.Equal(new[] { 28051, 28057, 28052 },
                Host.Errors(step).OfType<ActivityException>().Select(e => System.Convert.ToInt32(e.Code)));
            // Saving gives back the exact line, so the password is written as the same ciphertext
            // it was read as.
            Assert.Equal(line, Host.Save(step));
        }

        [Fact]
        public void TypedPasswordIsSavedEncrypted()
        {
            Step step = Host.Open("<AMSENDIM PASSWORD=\"p\" />");
            Assert.Equal("p", ((SendIMBinder)step.Binder).Password);
            // A password without the encryption prefix is read as it stands and saved encrypted,
            // as the same Secret.
            Assert.Contains("PASSWORD=\"" + Secret + "\"", Host.Save(step));
        }

        [Theory]
        [InlineData("yahoo", IMServiceType.YahooMessenger, "yahoo")]
        [InlineData("aim", IMServiceType.AIM, "aim")]
        [InlineData("google", IMServiceType.GoogleTalk, "google")]
        [InlineData("icq", IMServiceType.ICQ, "icq")]
        [InlineData("Google", IMServiceType.YahooMessenger, "yahoo")]
        [InlineData("msn", IMServiceType.YahooMessenger, "yahoo")]
        public void ServiceNames(string service, IMServiceType expected, string saved)
        {
            // Service names match case-sensitively: "Google" and the unlisted "msn" both fall back
            // to YahooMessenger and save as yahoo.
            Step step = Host.Open(Line("SERVICE=\"" + service + "\""));
            Assert.Equal(expected, ((SendIMBinder)step.Binder).ServiceType);
            Assert.Equal(saved, AmlParam.Parse(Host.Save(step)).GetString("SERVICE"));
        }

        [Theory]
        [InlineData("", "5", true, null, null)]
        [InlineData("DELAY=\"5\" CHECKPORT=\"false\"", "5", false, null, "false")]
        [InlineData("DELAY=\"\" CHECKPORT=\"true\"", "", true, null, null)]
        [InlineData("DELAY=\"10\"", "10", true, "10", null)]
        public void DelayAndCheckPortDefaultsAreLeftOut(string attrs, string delay, bool checkPort, string savedDelay, string savedCheckPort)
        {
            Step step = Host.Open(Line(attrs));
            var binder = (SendIMBinder)step.Binder;
            Assert.Equal(delay, binder.Delay);
            Assert.Equal(checkPort, binder.IsCheckPort);
            AmlParam saved = AmlParam.Parse(Host.Save(step));
            // In these rows, a missing delay reads as 5 and a missing check-port as true, and
            // values equal to those are not saved. An empty DELAY stays empty yet is left out too,
            // while DELAY 10 and CHECKPORT false are written.
            Assert.Equal(savedDelay, saved.GetString("DELAY", null));
            Assert.Equal(savedCheckPort, saved.GetString("CHECKPORT", null));
        }

        static readonly Assembly Lib = typeof(YahooClient).Assembly;

        // A header split across network reads is left whole for the next read; a FLAP frame
        // longer than 32767 bytes is read.
        [Theory]
        [InlineData("Synoren.IM.ICQ.FLAP", "Read", "2a0200", 0, false, 0)]
        [InlineData("Synoren.IM.ICQ.FLAP", "Read", "2a02000100", 0, false, 0)]
        [InlineData("Synoren.IM.ICQ.FLAP", "Read", "2a0200019c40", 40000, true, 40006)]
        [InlineData("Synoren.IM.Yahoo.YahooPacket", "ReadPacketStream", "594d534700100000", 0, false, 0)]
        [InlineData("Synoren.IM.Yahoo.YahooPacket", "ReadPacketStream", "594d5347001000000005000000000000", 0, false, 0)]
        [InlineData("Synoren.IM.Yahoo.YahooPacket", "ReadPacketStream", "594d5347001000000000", 10, true, 20)]
        public void SplitHeadersWaitAndLongFramesAreRead(string type, string method, string hex, int data, bool read, int position)
        {
            // Each pair of hex digits becomes one header byte; data zero bytes then follow the
            // header in the stream.
            byte[] head = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
            var ms = new MemoryStream();
            ms.Write(head, 0, head.Length);
            ms.Write(new byte[data], 0, data);
            ms.Position = 0;
            object parser = Activator.CreateInstance(Lib.GetType(type));
            // The reader returns whether it took a whole frame. A short header must leave the
            // position at 0, and a full frame must advance past header and data: 6 header bytes
            // plus 40000 gives 40006, and 10 plus 10 gives 20.
            Assert.Equal(read, parser.GetType().GetMethod(method).Invoke(parser, new object[] { ms }));
            Assert.Equal(position, ms.Position);
        }

        [Fact]
        public void FailedFileUploadIsReported()
        {
            Type type = Lib.GetType("Synoren.IM.Yahoo.FileSessionProcessWorker");
            object worker = Activator.CreateInstance(type);
            type.GetField("Token").SetValue(worker, "t");
            // The file name is a new GUID in the temp folder, a file the test never creates.
            type.GetField("FileSession").SetValue(worker, new YMFileSession { Filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) });
            string error = null;
            type.GetEvent("OnError").AddEventHandler(worker, new Synoren.OnErrorEventHandler((sender, message) => error = message));
            // The assertion right after expects OnError to have fired by the time Start returns.
            type.GetMethod("Start").Invoke(worker, null);
            Assert.NotNull(error);
        }
    }
}
