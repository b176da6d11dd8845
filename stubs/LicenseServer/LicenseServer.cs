// Stand-in for the network licence server: it always refuses. It hosts the program's own FMEA_RemotableObject
// over .NET remoting (tcp://127.0.0.1:<port>/HelloWorld) with no seats and no licence file, so a client is told
// "License File doesn't exist." (or, given a licence file, that all seats are taken). Usage: LicenseServer <port>
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using FMEA_RemotableObjects;

namespace LicenseServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Licence server stand-in (always refuses) on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port; Stop(channel) ends it.</summary>
        public static IChannel Start(int port)
        {
            Cache.ProductNo = "018";        // the product the client asks for
            Cache.ConcurrentUsers = 0;      // seats the server offers
            Cache.NoLicencedUser = "0";     // seats licensed: none
            Cache.LicenseName = "";
            Hashtable props = new Hashtable();
            props["name"] = "licence server";
            props["port"] = port;
            props["bindTo"] = "127.0.0.1";
            TcpChannel channel = new TcpChannel(props, null, null);
            ChannelServices.RegisterChannel(channel, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(FMEA_RemotableObject), "HelloWorld", WellKnownObjectMode.Singleton);
            return channel;
        }

        public static void Stop(IChannel channel)
        {
            ChannelServices.UnregisterChannel(channel);
        }
    }
}
