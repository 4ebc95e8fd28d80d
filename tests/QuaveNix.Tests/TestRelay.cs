using System;
using System.IO;
using QuaveNix.RelayService;

namespace QuaveNix.Tests
{
    /// <summary>
    /// The relay service replacement, started once for the test run on a free port of 127.0.0.1,
    /// with Settings.RelayServiceAddress pointing every service at it. Tests name TestRelay.Relay
    /// before they first call a service.
    /// </summary>
    public static class TestRelay
    {
        public static readonly Relay Relay = Start();

        static Relay Start()
        {
            var relay = new Relay(Path.Combine(Path.GetTempPath(), "relay-" + Guid.NewGuid().ToString("N")));
            relay.Start();
            Settings.RelayServiceAddress = relay.Address;
            return relay;
        }
    }
}
