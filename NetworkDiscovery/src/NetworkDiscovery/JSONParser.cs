/*
 * Pulls single values out of message text by plain string splitting rather than by full JSON
 * parsing. Only the first occurrence of a key is read.
 */
using System;
using System.Windows.Forms;


namespace NetworkDiscovery
{
    public static class JSONParser
    {
        public static string JSONParamParse(string msg, string param)
        {
            if (!msg.Contains(param + "\":\""))
                return "";

            string[] tokens = msg.Split(new[] { param + "\":\"" }, StringSplitOptions.None);
            char[] delimiterChars = {',', '}','"' };

            if (tokens != null && tokens[1] != null)
            {
                string[] parts = tokens[1].Split(delimiterChars);
                return parts[0];
            }
            else
                return " ";

        }

        /// <summary>
        /// Returns the text after id": up to the next comma; for {"id":42,"x":1} that is "42".
        /// </summary>
        public static string JSONIDParse(string msg)
        {
            if (!msg.Contains("id\":"))
                return "";

            string[] tokens = msg.Split(new[] { "id\":" }, StringSplitOptions.None);
            char[] delimiterChars = { ',' };

            if (tokens != null && tokens[1] != null)
            {
                string[] parts = tokens[1].Split(delimiterChars);
                return parts[0];
            }
            else
                return " ";

        }

        public static string JSONIDParseArray(string msg, int id, int property)
        {
            if (!msg.Contains("id\":"))
                return "";

            string[] tokens = msg.Split(new[] { "id\":" }, StringSplitOptions.None);
            char[] delimiterChars = { ',' };

            if (tokens != null && tokens[1] != null)
            {
                string[] parts = tokens[1].Split(delimiterChars);
                return parts[0];
            }
            else
                return " ";

        }

    }
}
