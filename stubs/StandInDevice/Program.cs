// Stand-in for the outside hardware: one process plays one device on the project's test network.
// It answers the program's UDP discovery and the HTTP JSON-RPC calls of ObvilorAPI from the
// request and its own state. Usage: StandInDevice.exe HTTPPORT key=value... (devicetype,
// devicename, supplier, ipaddress, serialnumber, swversion, applicationversion, ip6address,
// macaddress, gateway, netmask, accessip).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace StandInDevice
{
    static class Program
    {
        const int DiscoveryPort = 1324;
        static readonly JObject fields = new JObject();
        static readonly Dictionary<string, JObject> objects = new Dictionary<string, JObject>();
        static readonly Dictionary<string, bool> gpios = new Dictionary<string, bool>();

        static void Main(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                fields[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
            }
            IPAddress own = IPAddress.Parse((string)fields["ipaddress"]);
            new Thread(() => AnswerDiscovery(own)) { IsBackground = true }.Start();

            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://" + own + ":" + args[0] + "/");
            http.Start();
            Console.WriteLine("device " + own + " ready");
            while (true)
            {
                HttpListenerContext ctx = http.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] answer = Encoding.UTF8.GetBytes(Call(JObject.Parse(body)).ToString(Formatting.None));
                ctx.Response.ContentType = "application/json";
                ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                ctx.Response.Close();
            }
        }

        static void AnswerDiscovery(IPAddress own)
        {
            Socket listener = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            listener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            listener.Bind(new IPEndPoint(IPAddress.Any, DiscoveryPort));
            UdpClient sender = new UdpClient(new IPEndPoint(own, 0));
            IPEndPoint group = new IPEndPoint(IPAddress.Parse("224.0.0.1"), DiscoveryPort);
            byte[] buffer = new byte[65536];
            while (true)
            {
                int length = listener.Receive(buffer);
                JObject request;
                try { request = JObject.Parse(Encoding.ASCII.GetString(buffer, 0, length)); }
                catch (JsonException) { continue; }
                if ((string)request["method"] != "discover") continue;
                JObject reply = new JObject();
                reply["jsonrpc"] = "2.0";
                reply["id"] = request["id"];
                reply["result"] = fields;
                byte[] data = Encoding.ASCII.GetBytes(reply.ToString(Formatting.None));
                sender.Send(data, data.Length, group);
            }
        }

        static JObject Call(JObject request)
        {
            JObject reply = new JObject();
            reply["jsonrpc"] = "2.0";
            reply["id"] = request["id"];
            JToken parameters = request["params"];
            switch ((string)request["method"])
            {
                case "write":
                    foreach (JObject obj in parameters["objects"])
                    {
                        JObject stored = Stored(obj);
                        foreach (JProperty prop in ((JObject)obj["properties"]).Properties())
                            stored[prop.Name] = prop.Value["value"];
                    }
                    reply["result"] = "ok";
                    break;
                case "read":
                    JArray answered = new JArray();
                    foreach (JObject obj in parameters["objects"])
                    {
                        JObject stored = Stored(obj);
                        JObject properties = new JObject();
                        foreach (JProperty prop in ((JObject)obj["properties"]).Properties())
                            if (stored[prop.Name] != null)
                                properties[prop.Name] = new JObject(new JProperty("value", stored[prop.Name]));
                        JObject one = new JObject();
                        one[obj["id"] != null ? "id" : "name"] = obj["id"] ?? obj["name"];
                        one["properties"] = properties;
                        answered.Add(one);
                    }
                    reply["result"] = new JObject(new JProperty("objects", answered));
                    break;
                case "testcommand":
                    reply["result"] = new JObject(new JProperty("msg", TestCommand(parameters)));
                    break;
                default:
                    reply["error"] = new JObject(new JProperty("code", -32601), new JProperty("message", "Method not found"));
                    break;
            }
            return reply;
        }

        static JObject Stored(JObject obj)
        {
            string key = (string)(obj["id"] ?? obj["name"]);
            if (!objects.ContainsKey(key)) objects[key] = new JObject();
            return objects[key];
        }

        static string TestCommand(JToken parameters)
        {
            if (parameters["msgtoserial"] != null)
                return "serial " + parameters["msgtoserial"] + " sent: " + parameters["msg"];
            bool on = parameters["gpioon"] != null;
            string gpio = (string)(parameters["gpioon"] ?? parameters["gpiooff"]);
            bool was = gpios.ContainsKey(gpio) && gpios[gpio];
            gpios[gpio] = on;
            return "gpio " + gpio + (on ? " on" : " off") + (was == on ? " (unchanged)" : "");
        }
    }
}
