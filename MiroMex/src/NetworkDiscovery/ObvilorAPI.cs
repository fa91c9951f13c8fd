using System;
using System.Net;
using System.IO;
using System.Text;
using System.Linq;

using System.Threading;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NetworkDiscovery
{
    public class ObvilorAPI
    {
        //ReceiveData by UDP
        private Thread ReceiveThread = null;
        private string HttpAddress = null;
        private bool use_udp =	false;
        private int id = 0;

        public ObvilorAPI(String address)
        {
            this.HttpAddress = address;

        }




        /// <summary>
        /// Send the Write Property request to the Obvilor devices wit Json protocol
        /// </summary>
        /// <param name="array">JArray-family</param>
        /// <returns></returns>
        public bool WriteProperty(JArray array)
        {
            JObject root = new JObject();
            root.Add("objects", array);

            
            //Create Json Request string
            string request_message = CreateJsonString("write", root);
            //Send message and receive response
            string response = SendHttpRequest(request_message);
            //Check and analyze the response
            JArray result;
            if (!string.IsNullOrEmpty(response))
            {
                // Success only when the device answers with a plain result string equal to "ok".
                if (HandleJsonResponse(response, out result) == "ok")
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Send the Read Property request of Obvilor devices wit Json protocol
        /// </summary>
        /// <param name="array">JArray-family</param>
        /// <returns></returns>
        public JArray ReadProperty(JArray array)
        {
            JObject root = new JObject();
            root.Add("objects", array);


            //Create Json Request string
            string request_message = CreateJsonString("read", root);
            //Send message and receive response
            string response = SendHttpRequest(request_message);
            //Check and analyze the response
            JArray result;
            if (!string.IsNullOrEmpty(response))
            {
                // Only a result holding an "objects" array counts; anything else yields null.
                if (HandleJsonResponse(response, out result) == "result")
                {
                    return result;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns "err" when objs is null, "" when nothing matches, otherwise the value text.
        /// </summary>
        public string GetPropertyRecursiveAsString(JArray objs, string objectid, string property)
        {
            if (objs == null)
                return "err";

            JToken token = GetPropertyRecursive(objs, objectid, property);
            if (token != null)
            {
                // Floats are formatted with one decimal, e.g. 21.456 becomes "21.5", using the
                // current culture's decimal separator.
                if (token.Type == JTokenType.Float)
                {
                    float value = token.ToObject<float>();
                    return value.ToString("0.0");
                }
                if (token.Type == JTokenType.Array)
                {
                     string result = "";
                     foreach (var element in token.ToArray())
                     {
                         result += element.ToString() + ".";
                     }
                     return result.TrimEnd('.');
                }
                else
                {
                  
                    return token.ToString(); 
                }
            }
            // An empty string means the object or property was not found, distinct from "err" for
            // no input.
            return "";
        }
        public JToken GetPropertyRecursive(JArray objs, string objectid, string property)
        {
            // Returns a JToken made from the string "err" rather than null when there are no
            // objects.
            if (objs == null)
                return "err";


            JObject obj_one = null;
            foreach (JToken obj_one_tmp in objs)
            {
         
                // Matches by "id" first, then "name", comparing string forms. The loop does not
                // stop, so when several entries match, the last one wins.
                if (obj_one_tmp["id"] != null && obj_one_tmp["id"].ToString() == objectid)
                {
                    obj_one = obj_one_tmp as JObject;
                }
                else
                if (obj_one_tmp["name"] != null && obj_one_tmp["name"].ToString() == objectid)
                {
                    obj_one = obj_one_tmp as JObject;
                }

            }
          
            if (obj_one != null)
            {
                JToken properties;
                if (obj_one.TryGetValue("properties", out properties))
                {
                    // Assumes "properties" is a JSON object; any other token type makes the cast
                    // null and the loop throws.
                    foreach (JProperty prop in (properties as JObject).Properties())
                    {
                        if (prop != null)
                        {
                            if (prop.Name == property)
                            {
                                // Only properties that carry a "value" member are returned; a
                                // matching name without one falls through to null.
                                if (prop.Value["value"] != null)
                                    return prop.Value["value"];
                            }
                        }
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Write value to property, identified with object id and property name
        /// </summary>
        /// <param name="objectID">Obvilor Object id in int format</param>
        /// <param name="objectName">Obvilor Object id in string format</param>
        /// <param name="propertyName">Obvilor object property to set value</param>
        /// <param name="value">Obvilor property value to write</param>
        /// <returns></returns>
        public bool WriteProperty(int objectID, string objectName, string propertyName, object value)
        {
            JObject root = new JObject();

            // Zero id with no name cannot address an object. A negative id falls through to name
            // lookup even when the name is empty.
            if (objectID == 0 && string.IsNullOrEmpty(objectName)) return false;


            // Id takes precedence; the name is only sent when the id is not positive.
            if (objectID > 0)
            {

                root.Add("id", objectID);
            }
            else
            {
                root.Add("name", objectName);
            }
     
            root.Add("properties", AddProperty(propertyName, value));
            return WriteProperty(new JArray(root));
        }

        /// <summary>
        /// Read value from property, identified with object id and property name
        /// </summary>
        /// <param name="objectID">Obvilor Object id in int format</param>
        /// <param name="objectName">Obvilor Object id in string format</param>
        /// <param name="propertyName">Obvilor object property to read</param>
        /// <returns></returns>
        public string ReadProperty(int objectID, string objectName, string propertyName)
        {
            JObject root = new JObject();

            if (objectID == 0 && string.IsNullOrEmpty(objectName)) return null;

            if (objectID > 0)
            {

                root.Add("id", objectID);
            }
            else
            {
                root.Add("name", objectName);
            }

            // An empty value is sent as the placeholder for the property being read.
            root.Add("properties", AddProperty(propertyName, ""));
            JArray result = ReadProperty(new JArray(root));
            if (result != null)
            {
                // The lookup key must match how the object was addressed in the request.
                if (objectID > 0)
                {
                    return GetPropertyRecursiveAsString(result, objectID.ToString(), propertyName);
                }
                else
                       return GetPropertyRecursiveAsString(result, objectName, propertyName);
            }
            return null;
        }
        public string TestCommandGpio(int IO, bool value)
        {
            JObject parameters = new JObject();
            string msg;

            if (value == true)
            {
                parameters.Add("gpioon", IO.ToString());
            }
            else
            {
                parameters.Add("gpiooff", IO.ToString());
            }

            msg = CreateJsonString("testcommand", parameters);
            string response = SendHttpRequest(msg);

            if (!string.IsNullOrEmpty(response))
            {
                JArray result;
                // Returns the device's result or "msg" text, "error" on unparseable JSON, or null
                // when no recognised field was present.
                return HandleJsonResponse(response, out result);
                
            }


            return null;
        }
        public string TestCommandSerial(string serialport, string msg)
        {
            JObject parameters = new JObject();
            string message;

            // Both the port and the message are required; nothing is sent otherwise.
            if (string.IsNullOrEmpty(msg) || string.IsNullOrEmpty(serialport)) return null;
            
         
                parameters.Add("msgtoserial", serialport);
                parameters.Add("msg", msg);

            message = CreateJsonString("testcommand", parameters);
            string response = SendHttpRequest(message);

            if (!string.IsNullOrEmpty(response))
            {
                JArray result;
                return HandleJsonResponse(response, out result);

            }


            return null;
        }
        /// <summary>
        /// Add params to the "json object" for the Obvilor device
        /// </summary>
        /// <param name="method">read or write</param>
        /// <param name="obj">container object for the params</param>
        /// <returns></returns>
        private string CreateJsonString(string method, JObject obj)
        {
            if (string.IsNullOrEmpty(method)) return null;

            if (obj == null)
            {
                return null;
            }
            //Create root object {"jsonrpc":"2.0","id":"1","method":"write","params":{ "objects":  [   ]  } }
            JObject root = new JObject();
            root["jsonrpc"] = "2.0";
            // Fixed request id; responses are matched against this same value.
            root["id"] = "1";
            root["method"] = method;
            root.Add("params", obj);
            string result = JsonConvert.SerializeObject(root, Formatting.None);
    
            // Serialized text is post-processed: every "null" substring and every "[]" is removed,
            // including inside names or values. For example, a read request's property value ""
            // stays, but a value of null becomes an empty slot.
            return repairmessage(result);

        }
        /// <summary>
        /// Works on raw JSON text, not tokens, so a string value containing "null" or "[]" is
        /// altered too.
        /// </summary>
        private string repairmessage(string message)
        {
           string result = message;


           if (message.Contains("null"))
           {
               result = message.Replace("null", "");
           }

           if (result.Contains("[]"))
           {
               result = result.Replace("[]", "");
           }
           
           
           
           
           return result;

        }
       
      

        /// <summary>
        /// Add new property for the object for the Write operation
        /// </summary>
        /// <param name="id">Unique property id</param>
        /// <param name="value">Value of the specific property id</param>
        /// <returns></returns>
        public static JObject AddProperty(string id, object value)
        {
            // Builds {"id": {"value": value}}, the shape the device expects for a single property.
            return (new JObject(new JProperty(id, new JObject(new JProperty("value", value)))));
        }
        /// <summary>
        /// Send message to the Obvilor device
        /// </summary>
        /// <param name="message">Json string</param>
        /// <returns></returns>
        private string SendHttpRequest(string message)
        {
            if (use_udp)
            { }
           
            string result = "";

            try
            {

                // The double slash before "api" is part of the URL as built; HttpAddress is host
                // (and optional port) only.
                WebRequest request = WebRequest.Create("http://" + HttpAddress + "//api");
                request.Method = "POST";
                //Encode http param string
                byte[] byteArray = Encoding.UTF8.GetBytes(message);
                request.ContentType = "application/json";
       
                // ContentLength must be set before the request stream is opened.
                request.ContentLength = byteArray.Length;
                // Timeout is set before the request stream is opened, so it covers connecting too.
                request.Timeout = 10000;
                // The streams and the response are closed even when a read or write throws.
                using (Stream dataStream = request.GetRequestStream())
                {
                    dataStream.Write(byteArray, 0, byteArray.Length);
                }

                //Accept response
                using (WebResponse response = request.GetResponse())
                using (Stream dataStream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(dataStream))
                {
                    //Take string response from http request
                    result = reader.ReadToEnd();
                }
            }
            catch (Exception)
            {

                return null;
            }


            return  result;
        }
     


        //Set Authorisation header
        public void SetBasicAuthHeader(WebRequest req, String userName, String userPassword)
        {
            String authInfo = userName + ":" + userPassword;
            // Encoding.Default is the system ANSI code page, so non-ASCII credentials depend on
            // the machine.
            authInfo = Convert.ToBase64String(Encoding.Default.GetBytes(authInfo));
           
            req.Headers["Authorization"] = "Basic " + authInfo;
        }

       
      

        /// <summary>
        /// Analyze the Http response message
        /// </summary>
        /// <param name="message">Http response</param>
        /// <param name="result">JArray output</param>
        /// <returns>Result type</returns>
        private string HandleJsonResponse(string message, out JArray result)
        {
            result = null;
            try
            {
                //Take json data from the message
                JObject response = JsonConvert.DeserializeObject<JObject>(message);
                // A missing "jsonrpc" or "id" throws here and is reported as "error" by the catch.
                if (response.GetValue("jsonrpc").ToString() == "2.0")
                {
                    // Requests always carry id "1", so only responses echoing it are accepted.
                    if (response.GetValue("id").ToString() == "1")
                    {

                        JToken token;
                        if (response.TryGetValue("result", out token))
                        {

                            JObject resultObject = token as JObject;
                            if (resultObject != null)
                            {

                                JToken item;
                                if (resultObject.TryGetValue("objects", out item))
                                {

                                    JArray array = item as JArray;
                                    if (array != null)
                                    {
                                        result = array;
                                        return "result";
                                    }
                                }
                                else
                                {

                                    // A result object without "objects" may carry a "msg" text,
                                    // used by the test commands.
                                    if (resultObject.TryGetValue("msg", out item))
                                    {
                                        return item.ToString();

                                    }

                                }
                            }
                            else
                            {
                                // A non-object result, e.g. the string "ok", is returned as its
                                // text.
                                return token.ToString();

                            }
                        }
                    }
                }


            }
            catch (Exception)
            {
                return "error";
            }


            // Null means the response was valid JSON-RPC but held no recognised result.
            return null;
        }

        public void Dispose()
        {

        }

    }
}
