/*
 * Builds one discovered device from a JSON-like reply message. Each of twelve Param fields holds a
 * lookup key, a localized label and a value. The constructor fills in each value by searching the
 * message for its key. It then lists the same Param objects in allParam, which GetParam searches
 * by key and which keeps the order of those fields.
 */
using System;
using System.Collections.Generic;
using MultiLang;

namespace NetworkDiscovery
{
    public class Device
    {
        /// <summary>
        /// Filled once by the constructor; it holds references to the same Param objects the
        /// properties return.
        /// </summary>
        public List<Param> allParam = new List<Param>();

        /// <summary>
        /// The label is looked up when the Device is created, so it follows the UI culture current
        /// at that moment; the value " " is only a placeholder until ParseValue runs.
        /// </summary>
        private Param m_DeviceType = new Param("devicetype", Localizer.ml_string(11, "Device type"), " ", 11);
        private Param m_DeviceName = new Param("devicename", Localizer.ml_string(13, "Device name"), " ", 13);
        private Param m_Supplier = new Param("supplier", Localizer.ml_string(12, "Supplier"), " ", 12);
        private Param m_IpAddress = new Param("ipaddress", Localizer.ml_string(17, "IP address"), " ", 17);
        private Param m_Serialnumber = new Param("serialnumber", Localizer.ml_string(14, "Serialnumber"), " ", 14);
        private Param m_SWVersion = new Param("swversion", Localizer.ml_string(55, "Device version"), " ", 55);
        private Param m_ApplicationVersion = new Param("applicationversion", Localizer.ml_string(16, "Application version"), " ", 16);
        private Param m_Ip6Address = new Param("ip6address", Localizer.ml_string(18, "IPv6 address"), " ", 18);
        private Param m_MACAddress = new Param("macaddress", Localizer.ml_string(19, "MAC address"), " ", 19);
        private Param m_Gateway = new Param("gateway", Localizer.ml_string(20, "Gateway"), " ", 20);
        private Param m_Netmask = new Param("netmask", Localizer.ml_string(21, "Netmask"), " ", 21);
        private Param m_AccessIP = new Param("accessip", Localizer.ml_string(56, "Access IP"), " ", 56);

        public Device(string message)
        {
            // ParseValue overwrites the placeholder, giving "" when the message lacks the key.
            DeviceName.ParseValue(message);
            DeviceType.ParseValue(message);
            IpAddress.ParseValue(message);
            Ip6Address.ParseValue(message);
            MACAddress.ParseValue(message);
            Gateway.ParseValue(message);
            Netmask.ParseValue(message);
            Supplier.ParseValue(message);
            Serialnumber.ParseValue(message);
            SWVersion.ParseValue(message);
            ApplicationVersion.ParseValue(message);
            AccessIP.ParseValue(message);

            // The property setters replace only the backing field, so a Param assigned after
            // construction is not seen by allParam or GetParam.
            allParam.AddRange(new Param[] 
            {
                DeviceName, DeviceType, IpAddress, Ip6Address,
                MACAddress, Gateway, Netmask, Supplier, Serialnumber, SWVersion, ApplicationVersion, AccessIP
            });
        }

        public override string ToString()
        {
            if (String.IsNullOrEmpty(DeviceName.value))
            {
                return DeviceType.value + ": " + IpAddress.value;
            }
            else return DeviceName.value;
        }

        /// <summary>
        /// Linear search by JSON key, such as "gateway"; returns the first match, or null for an
        /// unknown key.
        /// </summary>
        public Param GetParam(string p)
        {
            foreach (Param par in allParam)
            {
                if (par.param == p)
                    return par;
            }
            return null;
        }

        public Param DeviceType
        {
            get { return m_DeviceType; }
            set { m_DeviceType = value; }
        }
        public Param DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }
        public Param Supplier
        {
            get { return m_Supplier; }
            set { m_Supplier = value; }
        }
        public Param IpAddress
        {
            get { return m_IpAddress; }
            set { m_IpAddress = value; }
        }
        public Param Serialnumber
        {
            get { return m_Serialnumber; }
            set { m_Serialnumber = value; }
        }
        public Param SWVersion
        {
            get { return m_SWVersion; }
            set { m_SWVersion = value; }
        }
        public Param ApplicationVersion
        {
            get { return m_ApplicationVersion; }
            set { m_ApplicationVersion = value; }
        }
        public Param Ip6Address
        {
            get { return m_Ip6Address; }
            set { m_Ip6Address = value; }
        }
        public Param MACAddress
        {
            get { return m_MACAddress; }
            set { m_MACAddress = value; }
        }
        public Param Gateway
        {
            get { return m_Gateway; }
            set { m_Gateway = value; }
        }
        public Param Netmask
        {
            get { return m_Netmask; }
            set { m_Netmask = value; }
        }
        public Param AccessIP
        {
            get { return m_AccessIP; }
            set { m_AccessIP = value; }
        }
    }
}
