using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NetworkDiscovery.Tests
{
    /// <summary>
    /// Runs inside the test network of stubs/testnet.sh, which sets the devices' addresses.
    /// </summary>
    public class DiscoveryTests
    {
        public static string Address(string variable)
        {
            return Environment.GetEnvironmentVariable(variable).Split(':')[0];
        }

        [Fact]
        public void DiscoverBringsBothDevicesToTheDelegate()
        {
            List<Device> found = new List<Device>();
            using (Form form = new Form())
            {
                form.Show();
                UDP udp = new UDP(1324, found.Add, form);
                try
                {
                    Thread.Sleep(500);
                    udp.send("discover", "");
                    // Waits up to 50 rounds of 100 ms, about five seconds, and stops as soon as
                    // two devices have arrived, with DoEvents letting the form's messages run
                    // meanwhile.
                    for (int wait = 0; wait < 50 && found.Count < 2; wait++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                }
                finally
                {
                    // Disposing in finally frees port 1324 even when the wait throws, so the next
                    // test can bind it.
                    udp.Dispose();
                }
            }

            // Single fails the test if a device answered twice or not at all.
            Device named = found.Single(dev => dev.IpAddress.value == Address("ND_DEVICE1"));
            Device unnamed = found.Single(dev => dev.IpAddress.value == Address("ND_DEVICE2"));
            // The first device has a name; the second has none, so it is listed as "Sensor:
            // address".
            Assert.Equal("Boiler-room", named.ToString());
            Assert.Equal(Address("ND_DEVICE1") + "/web", named.AccessIP.value);
            Assert.Equal("Sensor: " + Address("ND_DEVICE2"), unnamed.ToString());
            Assert.Equal("SN2002", unnamed.Serialnumber.value);
        }

        [Fact]
        public void RequestToOneAddressGetsItsReplyAndNothingWhereNoDeviceAnswers()
        {
            string request = "{\"jsonrpc\":\"2.0\",\"id\":5,\"method\":\"discover\",\"params\":\"\"}";
            UDP udp = new UDP(1324);
            try
            {
                Thread.Sleep(500);
                // Where no device answers, the call gives an empty string after its 1000 ms limit.
                Assert.Equal("", udp.sendAndGetRequest(request, Address("ND_SILENT"), 1000));

                string reply = udp.sendAndGetRequest(request, Address("ND_DEVICE2"), 3000);

                // The reply carries back the id 5 of the request.
                Assert.Equal("5", JSONParser.JSONIDParse(reply));
                Assert.Equal(Address("ND_DEVICE2"), new Device(reply).IpAddress.value);
            }
            finally
            {
                udp.Dispose();
            }
            // A second Dispose finds the client already closed.
            udp.Dispose();
        }
    }
}
