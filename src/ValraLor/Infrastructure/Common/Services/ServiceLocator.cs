/*
 * Keeps two process-wide maps under one lock: service elements read from XML catalogs, keyed by
 * contract name, and open channels, keyed by a name the caller picks. A catalog must be added
 * before DuplicateChannel can open a channel for a contract. The getters then return the proxy,
 * timeout or header settings stored under a key, and they throw for an unknown key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;

namespace ValraLor.Infrastructure.Common.Services
{
    /// <summary>
    /// Opens WCF channels to the services of the catalogs it was given and keeps each under a key.
    /// A catalog lists each service as &lt;Service contract="interface name" address="..." binding="basicHttpBinding" /&gt;.
    /// </summary>
    public static class ServiceLocator
    {
        /// <summary>
        /// Everything opened for one key: the factory and raw channel, which are aborted together
        /// when replaced, the proxy callers receive, and the header settings that proxy reads on
        /// each call.
        /// </summary>
        private class LoadedService
        {
            public ChannelFactory Factory;
            public object Channel;
            public object Proxy;
            /// <summary>
            /// Made together with the entry, so each key has its own settings and a reopened key
            /// starts again with MessageId at Guid.Empty.
            /// </summary>
            public readonly OperationContextScopeInfo Scope = new OperationContextScopeInfo();
        }

        private static readonly object s_Locker = new object();
        private static readonly Dictionary<string, XElement> s_Catalog = new Dictionary<string, XElement>();
        private static readonly Dictionary<string, LoadedService> s_Services = new Dictionary<string, LoadedService>();

        public static void AddServiceCatalog(Stream catalog)
        {
            lock (s_Locker)
            {
                foreach (var service in XDocument.Load(catalog).Root.Elements("Service"))
                {
                    // A later catalog naming the same contract replaces the earlier element; a
                    // Service without a contract attribute gives a null key, which the dictionary
                    // rejects with ArgumentNullException.
                    s_Catalog[(string)service.Attribute("contract")] = service;
                }
            }
        }

        /// <summary>
        /// Opens a new channel to the catalog's address for contract T and keeps it under the key,
        /// in place of the channel the key had.
        /// </summary>
        public static void DuplicateChannel<T>(string serviceKey)
        {
            lock (s_Locker)
            {
                XElement service;
                // Matched by typeof(T).Name, the type name without its namespace.
                if (!s_Catalog.TryGetValue(typeof(T).Name, out service))
                {
                    throw new InvalidOperationException(string.Format("The service catalog has no service for {0}", typeof(T).Name));
                }
                // A missing binding attribute reads as null and is rejected here too.
                if ((string)service.Attribute("binding") != "basicHttpBinding")
                {
                    throw new NotSupportedException(string.Format("Binding '{0}' is not supported", (string)service.Attribute("binding")));
                }

                // Replies such as whole inventories or topologies can be large.
                var binding = new BasicHttpBinding
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue,
                    ReaderQuotas = XmlDictionaryReaderQuotas.Max
                };
                var factory = new ChannelFactory<T>(binding, new EndpointAddress((string)service.Attribute("address")));
                var loaded = new LoadedService { Factory = factory, Channel = factory.CreateChannel() };
                loaded.Proxy = new ServiceChannelProxy<T>((T)loaded.Channel, loaded.Scope).GetTransparentProxy();
                // The old entry is aborted only after the new channel is built, so a failure above
                // leaves the key's previous channel in place.
                Close(serviceKey);
                s_Services[serviceKey] = loaded;
            }
        }

        public static bool IsServiceLoaded<T>(string serviceKey)
        {
            lock (s_Locker)
            {
                LoadedService loaded;
                // False for an unknown key and for a key opened for another contract, since the
                // proxy implements only its own T.
                return s_Services.TryGetValue(serviceKey, out loaded) && loaded.Proxy is T;
            }
        }

        public static T GetService<T>(string serviceKey)
        {
            return (T)Get(serviceKey).Proxy;
        }

        public static TimeSpan GetChannelOperationTimeout<T>(string serviceKey)
        {
            return ((IContextChannel)Get(serviceKey).Channel).OperationTimeout;
        }

        /// <summary>
        /// The timeout lives on the raw channel that the proxy invokes, so it affects later calls
        /// through this key; a key reopened by DuplicateChannel gets a new channel with the
        /// binding's default.
        /// </summary>
        public static void SetChannelOperationTimeout<T>(string serviceKey, TimeSpan timeout)
        {
            ((IContextChannel)Get(serviceKey).Channel).OperationTimeout = timeout;
        }

        public static OperationContextScopeInfo GetOperationContextScope<T>(string serviceKey)
        {
            return Get(serviceKey).Scope;
        }

        /// <summary>
        /// Closes every channel and forgets the catalogs.
        /// </summary>
        public static void REInitialize()
        {
            lock (s_Locker)
            {
                // Keys are copied first because Close removes entries, and changing a Dictionary
                // while enumerating its keys throws.
                foreach (var serviceKey in new List<string>(s_Services.Keys))
                {
                    Close(serviceKey);
                }
                s_Catalog.Clear();
            }
        }

        private static LoadedService Get(string serviceKey)
        {
            lock (s_Locker)
            {
                LoadedService loaded;
                if (!s_Services.TryGetValue(serviceKey, out loaded))
                {
                    throw new InvalidOperationException(string.Format("No service is loaded under the key '{0}'", serviceKey));
                }
                return loaded;
            }
        }

        /// <summary>
        /// Takes no lock itself; DuplicateChannel and REInitialize call it while holding s_Locker.
        /// </summary>
        private static void Close(string serviceKey)
        {
            LoadedService loaded;
            if (s_Services.TryGetValue(serviceKey, out loaded))
            {
                ((ICommunicationObject)loaded.Channel).Abort();
                loaded.Factory.Abort();
                s_Services.Remove(serviceKey);
            }
        }
    }
}
