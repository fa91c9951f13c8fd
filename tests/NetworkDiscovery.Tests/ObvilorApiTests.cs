using System;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NetworkDiscovery.Tests
{
    /// <summary>
    /// Runs against the first stand-in device of stubs/testnet.sh.
    /// </summary>
    public class ObvilorApiTests
    {
        /// <summary>
        /// ND_DEVICE1 holds host:port, and xUnit creates a new instance for each test.
        /// </summary>
        readonly ObvilorAPI api = new ObvilorAPI(Environment.GetEnvironmentVariable("ND_DEVICE1"));

        [Fact]
        public void WrittenValuesReadBackByIdAndByName()
        {
            Assert.True(api.WriteProperty(5, "", "mode", "auto"));
            Assert.True(api.WriteProperty(0, "pump", "mode", "manual"));

            Assert.Equal("auto", api.ReadProperty(5, "", "mode"));
            Assert.Equal("manual", api.ReadProperty(0, "pump", "mode"));
        }

        [Fact]
        public void PropertyTextFollowsItsType()
        {
            Assert.True(api.WriteProperty(6, "", "setpoint", 21.456));
            Assert.True(api.WriteProperty(6, "", "version", new JArray(1, 4, 2)));

            // 21.456 reads back as "21.5", rounded to one decimal, and the array [1, 4, 2] is
            // joined with dots into "1.4.2".
            Assert.Equal("21.5", api.ReadProperty(6, "", "setpoint"));
            Assert.Equal("1.4.2", api.ReadProperty(6, "", "version"));
            // A property the device never stored reads as an empty string, not null.
            Assert.Equal("", api.ReadProperty(6, "", "missing"));
            // A null token gives "err" instead of throwing.
            Assert.Equal("err", api.GetPropertyRecursiveAsString(null, "6", "setpoint"));
        }

        [Fact]
        public void TestCommandsAnswerWhatTheDeviceDid()
        {
            Assert.Equal("gpio 7 on", api.TestCommandGpio(7, true));
            Assert.Equal("gpio 7 off", api.TestCommandGpio(7, false));
            Assert.Equal("serial COM1 sent: hello", api.TestCommandSerial("COM1", "hello"));
        }

        [Fact]
        public void CallsThatCannotBeMadeGiveFalseOrNull()
        {
            // Id 0 with an empty name addresses no object, so the write gives false and the read
            // gives null.
            Assert.False(api.WriteProperty(0, "", "mode", "auto"));
            Assert.Null(api.ReadProperty(0, "", "mode"));
            // An empty port or an empty message gives null.
            Assert.Null(api.TestCommandSerial("", "hello"));
            Assert.Null(api.TestCommandSerial("COM1", ""));

            // No device answers on this address, so every call gives false or null.
            ObvilorAPI nobody = new ObvilorAPI(DiscoveryTests.Address("ND_SILENT") + ":8080");
            Assert.False(nobody.WriteProperty(5, "", "mode", "auto"));
            Assert.Null(nobody.ReadProperty(5, "", "mode"));
            Assert.Null(nobody.TestCommandGpio(7, true));
        }
    }
}
