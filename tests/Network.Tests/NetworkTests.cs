using System.Linq;
using BelveNex.Plugins.Network.Binders.Network;
using StepHost;
using Xunit;

namespace Network.Tests
{
    public class NetworkTests
    {
        [Fact]
        public void PingLoadsDescribesAndSaves()
        {
            Step step = Host.Open("<AMNETWORK ACTIVITY=\"send\" HOST=\"localhost\" TIMEOUT=\"5\" />");
            Assert.Equal("Ping host \"localhost\". Time out after 5 Seconds.", Host.Describe(step));
            Assert.Empty(Host.Errors(step));
            Assert.Equal("<AMNETWORK ACTIVITY=\"send\" HOST=\"localhost\" TIMEOUT=\"5\" />", Host.Save(step));
        }
    }
}
