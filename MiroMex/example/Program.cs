/*
 * Runs a fixed sequence of calls against one device and prints each result: it writes and reads
 * back a number by object id, then a text by object name, switches one GPIO on and off, and sends
 * one serial message.
 */
using System;
using NetworkDiscovery;

namespace MiroMexExample
{
    /// <summary>
    /// Uses ObvilorAPI against one device: MiroMexExample.exe host:port
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // The first argument is required; started without arguments, args[0] throws
            // IndexOutOfRangeException before any call is made.
            ObvilorAPI api = new ObvilorAPI(args[0]);
            Console.WriteLine("write setpoint 21.5 to object 5: " + api.WriteProperty(5, "", "setpoint", 21.5));
            Console.WriteLine("read setpoint of object 5: " + api.ReadProperty(5, "", "setpoint"));
            // Id 0 with a name addresses the object by its name, as ObvilorApiTests expects for
            // "pump".
            Console.WriteLine("write mode auto to object pump: " + api.WriteProperty(0, "pump", "mode", "auto"));
            Console.WriteLine("read mode of object pump: " + api.ReadProperty(0, "pump", "mode"));
            Console.WriteLine("gpio 2 on: " + api.TestCommandGpio(2, true));
            Console.WriteLine("gpio 2 off: " + api.TestCommandGpio(2, false));
            Console.WriteLine("serial COM1: " + api.TestCommandSerial("COM1", "hello"));
        }
    }
}
