/*
 * Drives the network agent, the host-data hook, the update check and the About window against the
 * local product server, shared through the LocalServer fixture. The server keeps state across the
 * tests in this class, such as stored items, uploaded files and recorded behaviours. HasNet is
 * read from the type, not from an agent, and is checked after a request to see whether that
 * request reached a server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Common;
using Common.Forms;
using Xunit;

namespace Common.Tests
{
    [Collection("default database")]
    public class ServerTests : IClassFixture<LocalServer>, IClassFixture<DefaultDatabase>
    {
        private readonly LocalServer server;
        public ServerTests(LocalServer server) { this.server = server; }

        /// <summary>
        /// Each agent starts without a session until UserLogin. The sign key defaults to the
        /// server's, and any other key makes the server refuse signed requests.
        /// </summary>
        private NetworkDataAgentHelper Agent(string key = LocalServer.Key) =>
            new NetworkDataAgentHelper(server.Url + "/api", "1.0.0", "Demo", key);

        [Fact]
        public void DataAgent_LoginThenRoundTrips()
        {
            var agent = Agent();
            // Login stores the session id that later commands send. SetItem stores values by name,
            // so the count is 2, a reads back 5, and the list gives 5, 7 in insertion order.
            agent.UserLogin("acc", "admin", "123456");
            Assert.False(string.IsNullOrEmpty(agent.SesstionId));
            Assert.True(agent.GetBool("SetItem", "name", "a", "value", 5));
            Assert.True(agent.GetBool("SetItem", "name", "b", "value", 7));
            Assert.Equal(2ul, agent.GetULong("CountItems"));
            Assert.Equal(5, agent.GetObject<int>("GetItem", "name", "a"));
            Assert.Equal(new[] { 5, 7 }, agent.GetList<int>("ListItems"));
            // An unknown command gives false instead of an exception.
            Assert.False(agent.GetBool("NoSuchCommand"));
            int users; DateTime valid;
            agent.AccountInfo(out users, out valid);
            Assert.Equal(1, users);
            Assert.True(valid > DateTime.Today);
            // After this change the old password no longer logs in, so the fresh agent below ends
            // with a null SesstionId. Without a login, ChangeUserPassword throws.
            agent.ChangeUserPassword("admin", "654321");
            Assert.True(NetworkDataAgentHelper.HasNet);

            var fresh = Agent();
            Assert.Throws<Exception>(() => fresh.ChangeUserPassword("admin", "x"));
            fresh.UserLogin("acc", "admin", "123456");
            Assert.Null(fresh.SesstionId);
        }

        [Fact]
        public void DataAgent_RefusesAWrongSignKeyAndKnowsNoServer()
        {
            var agent = Agent("wrong-key");
            agent.UserLogin("acc", "admin", "123456");
            Assert.Null(agent.SesstionId);
            Assert.True(NetworkDataAgentHelper.HasNet);
            // Failures carry null data: the server's message stays and it still counts as answering.
            var refused = agent.HttpPost<ulong>(server.Url + "/api", new Dictionary<string, object> { ["command"] = "CountItems" });
            Assert.Equal("签名错误", refused.message);
            Assert.True(NetworkDataAgentHelper.HasNet);
            Assert.Equal("未登录", Agent().HttpPost<bool>(server.Url + "/api", new Dictionary<string, object> { ["command"] = "SetItem" }).message);
            Assert.True(NetworkDataAgentHelper.HasNet);
            // Nothing listens on loopback port 1, so the connection fails: GetBool gives false,
            // HasNet turns false, and AccountInfo throws its fixed message.
            var none = new NetworkDataAgentHelper("http://127.0.0.1:1/api", "1.0.0", "Demo", LocalServer.Key);
            Assert.False(none.GetBool("CountItems"));
            Assert.False(NetworkDataAgentHelper.HasNet);
            int users; DateTime valid;
            Assert.Equal("获取账户信息失败", Assert.Throws<Exception>(() => none.AccountInfo(out users, out valid)).Message);
        }

        [Fact]
        public void DataAgent_UploadThenDownloadKeepsTheBytes()
        {
            var agent = Agent();
            string dir = Path.Combine(Path.GetTempPath(), "files_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // i * 7 truncated to a byte runs through all 256 values, because 7 shares no factor
            // with 256. Any text conversion during upload or download would therefore alter some
            // bytes.
            var bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "a.bin"), bytes);
            Assert.True(agent.UploadFile("/upload?name=a.bin", Path.Combine(dir, "a.bin")));
            Assert.True(agent.DownloadFile("/files/a.bin", Path.Combine(dir, "b.bin")));
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(dir, "b.bin")));
            // A file the server does not have makes DownloadFile return false.
            Assert.False(agent.DownloadFile("/files/missing.bin", Path.Combine(dir, "c.bin")));
        }

        private void UseServerHostData()
        {
            HttpHelper.Encoding = Encoding.UTF8;
            // The hook fetches /hostdata from the local server, decoded as UTF-8, whenever
            // Behavior asks for host data. It replaces any hook set before.
            Behavior.Instance.OnGetHostData = () => new HttpHelper().HttpGet<UpdateHostData>(server.Url + "/hostdata").Data;
        }

        [Fact]
        public void Behavior_FreshHostDataAndRecordedSend()
        {
            UseServerHostData();
            Assert.Equal("9.9.9", Behavior.Instance.GetNewHostData().ClientVersion);
            // Once fresh host data is loaded, the update flow's ServerUrl equals the local
            // server's address.
            Assert.Equal(server.Url, CheckUpdateFlow1.Instance.ServerUrl);
            // Built by the dotnet SDK in a git checkout, the product version here is "1.0.0+<commit>".
            var closeBox = new Timer { Interval = 100 };
            // The update check opens a window titled 检查更新. The 100 ms timer closes the last such
            // open form, so Update can return its message for the check.
            closeBox.Tick += (s, e) => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Text == "检查更新")?.Close();
            closeBox.Start();
            Assert.StartsWith("发现新版本 9.9.9", CheckUpdateFlow1.Instance.Update("ShowUpdate"));
            closeBox.Dispose();
            // The server records each behaviour it receives, so the sent action and content can be
            // found in Server.Behaviors.
            Behavior.Instance.Send("打开药品窗口", "A001");
            Assert.Contains(server.Server.Behaviors, b => (string)b["action"] == "打开药品窗口" && (string)b["content"] == "A001");
        }

        [Fact]
        public void FrmAbout_ShowsTheNoticeAndEscapeCloses()
        {
            UseServerHostData();
            // Host data is fetched first, so the About window has a notice to show in labReg.
            Behavior.Instance.GetNewHostData();
            var about = new frmAbout();
            about.Show();
            Application.DoEvents();
            Assert.True(about.Controls.Find("labReg", true)[0].Visible);
            // Escape pressed in the focused text box, as the window system delivers it.
            var box = about.Controls.Find("txtCode", true)[0];
            // 0x100 is the key-down message. Passing it through ProcessKeyMessage gives the text
            // box and its form the chance to handle Escape and close the window.
            var key = Message.Create(box.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
            typeof(Control).GetMethod("ProcessKeyMessage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(box, new object[] { key });
            Application.DoEvents();
            // Closing may dispose the window or only hide it, so either outcome passes.
            Assert.True(about.IsDisposed || !about.Visible);
        }
    }
}
