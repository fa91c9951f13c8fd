/*
 * Checks how Device reads one discovery reply: twelve fields in a fixed display order with their
 * values and English labels, lookup by field key, and the list text taken from the device name or,
 * without it, from type and IP address.
 */
using System.Linq;
using NetworkDiscovery;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetworkDiscovery.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// A complete JSON-RPC discover reply with id 7; LanguageTests reuses it.
        /// </summary>
        public const string Reply = "{\"jsonrpc\":\"2.0\",\"id\":7,\"result\":{\"devicetype\":\"Controller\",\"devicename\":\"Boiler\",\"supplier\":\"Obvilor\","
            + "\"ipaddress\":\"10.0.0.5\",\"serialnumber\":\"SN1\",\"swversion\":\"2.1\",\"applicationversion\":\"1.4\",\"ip6address\":\"fe80::5\","
            + "\"macaddress\":\"02:00:00:00:00:05\",\"gateway\":\"10.0.0.1\",\"netmask\":\"255.255.255.0\",\"accessip\":\"10.0.0.5/web\"}}";

        [Fact]
        public void DeviceFromFullReplyHoldsEveryFieldInDisplayOrder()
        {
            Device dev = new Device(Reply);

            // The expected order differs from the order of the reply (devicename before
            // devicetype, ip6address before macaddress), so it is Device's own display order.
            Assert.Equal(new[] { "devicename", "devicetype", "ipaddress", "ip6address", "macaddress", "gateway", "netmask",
                "supplier", "serialnumber", "swversion", "applicationversion", "accessip" }, dev.allParam.Select(p => p.param));
            Assert.Equal(new[] { "Boiler", "Controller", "10.0.0.5", "fe80::5", "02:00:00:00:00:05", "10.0.0.1", "255.255.255.0",
                "Obvilor", "SN1", "2.1", "1.4", "10.0.0.5/web" }, dev.allParam.Select(p => p.value));
            Assert.Equal(new[] { "Device name", "Device type", "IP address", "IPv6 address", "MAC address", "Gateway", "Netmask",
                "Supplier", "Serialnumber", "Device version", "Application version", "Access IP" }, dev.allParam.Select(p => p.name));
            Assert.Equal("Boiler", dev.ToString());
            Assert.Same(dev.AccessIP, dev.GetParam("accessip"));
            // Lookup is by the exact lower-case key, so the property-style spelling finds nothing.
            Assert.Null(dev.GetParam("AccessIP"));
        }

        [Fact]
        public void DeviceWithoutNameShowsTypeAndAddress()
        {
            // With the devicename pair removed, DeviceName holds an empty value and ToString gives
            // "type: IP address".
            Device dev = new Device(Reply.Replace("\"devicename\":\"Boiler\",", ""));

            Assert.Equal("", dev.DeviceName.value);
            Assert.Equal("Controller: 10.0.0.5", dev.ToString());
            // A key that is absent from the reply gives an empty string, not null.
            Assert.Equal("", JSONParser.JSONParamParse(Reply, "location"));
        }
    }
}
