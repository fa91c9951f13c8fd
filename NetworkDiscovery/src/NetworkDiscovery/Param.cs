/*
 * One device field: its JSON key, its localized label, its label resource ID and its current
 * value. ToString returns the value.
 */
using System;
using MultiLang;

namespace NetworkDiscovery
{
    public class Param
    {
        public String param = "";
        public String name = "";
        public String value = "";
        public Int32 name_id = 0;

        public Param(string Param, string Name, string Value, Int32 mlID)
        {
            param = Param;
            name = Name;
            value = Value;
            name_id = mlID;
        }

        public override string ToString()
        {
            return value;
        }

        /// <summary>
        /// Replaces the value with the text found under this key, or with "" when the key is
        /// absent.
        /// </summary>
        public void ParseValue(string message)
        {
            value = JSONParser.JSONParamParse(message, param);
        }
    }
}
