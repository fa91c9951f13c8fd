using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MultiLang;

namespace NetworkDiscovery
{
    public class UDP
    {
        private Thread ReceiveThread;
        private Control control;
        private string request = "";
        private bool waitRequest = false;
        /// <summary>
        /// Request id used by send, cycling 1 to 1000; the receive loop compares reply ids against
        /// its current value.
        /// </summary>
        private int ID = 0;
        private int port = 1324;
        UdpClient udpClient = null;
        List<UdpClient> UdpClients = new List<UdpClient>();
        List<Socket> udpSockets = new List<Socket>();

        /// <summary>
        /// With waitRequest set and no control, every result reply is stored in request for a later
        /// WaitRequest instead of being shown.
        /// </summary>
        public UDP(int UDPport)
        {
            port = UDPport;
            waitRequest = true;
            ReceiveThread = new Thread(new ThreadStart(ReceiveMessage));
            ReceiveThread.IsBackground = true;
            ReceiveThread.Start();
        }

        /// <summary>
        /// waitRequest stays false here, so result replies whose id equals ID are handed to show on
        /// the thread that owns ctrl.
        /// </summary>
        public UDP(int UDPport, ShowMessage show, Control ctrl)
        {
            port = UDPport;
            control = ctrl;
            ShowMessageDelegate = show;
            ReceiveThread = new Thread(new ThreadStart(ReceiveMessage));
            ReceiveThread.IsBackground = true;
            ReceiveThread.Start();
        }

        public delegate void ShowMessage(Device dev);
        public ShowMessage ShowMessageDelegate;

        public void send(string method, string ip)
        {
            // Wraps after 1000, so after id 1000 the next request uses id 1.
            if (ID < 1000) ID++;
            else ID = 1;
            JObject JsonObj = new JObject();
            JsonObj["jsonrpc"] = "2.0";
            JsonObj["id"] = ID;
            JsonObj["method"] = method;
            // params is always sent as an empty string; this call does not wait, and replies reach
            // the UI through the receive thread.
            JsonObj["params"] = "";
            string message = JsonConvert.SerializeObject(JsonObj, Newtonsoft.Json.Formatting.None);
            SendUDPMessage(message, ip);
        }

        public string sendAndGetRequest(string message, string ip, int timeout)
        {
            // A reply left over from an earlier request is dropped, so only a reply to this one is
            // returned.
            request = "";
            waitRequest = true;
            SendUDPMessage(message, ip);
            string reply = WaitRequest(timeout);
            waitRequest = false;
            return reply;
        }

        /// <summary>
        /// A null or empty ip sends to the multicast group; otherwise the trimmed address is
        /// parsed, and a malformed one throws before anything is sent.
        /// </summary>
        public void SendUDPMessage(string message, string ip)
        {
            IPEndPoint remoteEndPoint;
            IPAddress multicastaddress = IPAddress.Parse("224.0.0.1");
            if(string.IsNullOrEmpty(ip)) remoteEndPoint = new IPEndPoint(multicastaddress, port);
            else remoteEndPoint = new IPEndPoint(IPAddress.Parse(ip.Trim()), port);

            // ASCII encoding turns any non-ASCII character into '?'.
            Byte[] data = Encoding.ASCII.GetBytes(message);

            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (!adapter.GetIPProperties().MulticastAddresses.Any()) continue; // most of VPN adapters will be skipped
                if (!adapter.SupportsMulticast) continue; // multicast is meaningless for this type of connection
                if (OperationalStatus.Up != adapter.OperationalStatus) continue; // this adapter is off or not connected
                IPv4InterfaceProperties p = adapter.GetIPProperties().GetIPv4Properties();
                if (null == p) continue; // IPv4 is not configured on this adapter
                // Adapters reporting no hardware address are skipped.
                if (0 == adapter.GetPhysicalAddress().ToString().Length) continue;
                
                foreach (UnicastIPAddressInformation ip2 in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (ip2.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // this IP address will be used as "bind" argument
                        IPAddress intaddress = ip2.Address;
                        try
                        {
                            // A fresh socket per local IPv4 address makes each adapter send its
                            // own copy. ReuseAddress is set before Bind so the socket can bind the
                            // same port the receiving client uses.
                            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                            {
                                socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                                // Loopback lets this machine hear its own multicast; the receive
                                // loop discards such copies because they carry no result object.
                                socket.MulticastLoopback = true;
                                socket.Bind(new IPEndPoint(intaddress, port));
                                socket.SendTo(data, remoteEndPoint);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(Localizer.ml_string(64, "Socket error: ") + ex);
                            // Rethrowing stops sending on the remaining addresses and passes the
                            // error to the caller.
                            throw;
                        }
                   }
                }
            }
        }

        /// <summary>
        /// Runs on ReceiveThread. If the UdpClient constructor fails, udpClient stays null and the
        /// loop below exits at once. If a later setup step fails, the client is kept and the loop
        /// still runs.
        /// </summary>
        public void ReceiveMessage()
        {
            IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Any, port);
            if (udpClient == null)
            {
                try
                {
                    udpClient = new UdpClient(port);
                    udpClient.EnableBroadcast = true;
                    udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    udpClient.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 255);
                    udpClient.MulticastLoopback = true;

                    IPAddress multicastaddress = IPAddress.Parse("224.0.0.1");
                    foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        if (!adapter.GetIPProperties().MulticastAddresses.Any()) continue; // most of VPN adapters will be skipped
                        if (!adapter.SupportsMulticast) continue; // multicast is meaningless for this type of connection
                        if (OperationalStatus.Up != adapter.OperationalStatus) continue; // this adapter is off or not connected
                        IPv4InterfaceProperties p = adapter.GetIPProperties().GetIPv4Properties();
                        if (null == p) continue; // IPv4 is not configured on this adapter
                        if (0 == adapter.GetPhysicalAddress().ToString().Length) continue;

                        foreach (UnicastIPAddressInformation ip in adapter.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // Joins the multicast group on each IPv4 address so that replies
                                // arriving on any qualifying adapter are received; a failed join is
                                // shown and the other addresses still join.
                                try
                                {
                                    udpClient.JoinMulticastGroup(multicastaddress, ip.Address);
                                }
                                catch (SocketException ex)
                                {
                                    MessageBox.Show(Localizer.ml_string(64, "Socket error: ") + ex);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Localizer.ml_string(64, "Socket error: ") + ex);
                }
            }
            //Receive
            while (true)
            {
                // Every exception is swallowed and receiving continues, including the failure of
                // Receive after Close, until the null check breaks the loop.
                try
                {
                    UdpClient client = udpClient;
                    if (client == null) break;
                    // remoteEndPoint is overwritten with each sender's address.
                    Byte[] from = client.Receive(ref remoteEndPoint);
                    if (from.Length > 0)
                    {
                        string receiveMessage = Encoding.ASCII.GetString(from);
                        // Only replies with a result object are handled; requests, including
                        // looped-back copies of our own, fall through.
                        if (receiveMessage.Contains("result\":{"))
                        {
                            if (waitRequest)
                            {
                                // A newer reply overwrites an unread older one.
                                request = receiveMessage;
                            }
                            else
                            {
                                // Replies to earlier ids are ignored. A missing or non-numeric id
                                // throws, and the catch drops the message.
                                if (int.Parse(JSONParser.JSONIDParse(receiveMessage)) == ID)
                                {
                                    Device currDev = new Device(receiveMessage);
                                    // Invoke blocks this thread until the delegate finishes on the
                                    // UI thread.
                                    if (currDev != null) control.Invoke(ShowMessageDelegate, new object[] { currDev });
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms and returns an empty string on timeout. For example, timeout 250
        /// checks at about 0, 100 and 200 ms, then stops at -50. A timeout of zero or less never
        /// checks.
        /// </summary>
        private string WaitRequest(int timeout)
        {
            int timeoutLimit = timeout;
            while (timeoutLimit > 0)
            {
                if (!string.IsNullOrEmpty(request))
                {
                    string reply = request;
                    // Clearing request keeps a stale reply from satisfying the next wait.
                    request = "";
                    return reply;
                }
                Thread.Sleep(100);
                timeoutLimit -= 100;
            }
            return "";
        }

        public void Dispose()
        {
            // Closing makes a blocked Receive throw; the loop then sees null and exits. The thread
            // is not joined, only released.
            if (udpClient != null) udpClient.Close();
            udpClient = null;
            ReceiveThread = null;
        }
    }
}
