// A stand-in for the resource-management server (see README). It keeps everything in memory and
// answers every call from what callers sent it before; it commands no device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Xml;
using System.Xml.Linq;
using ValraLor.Contracts.ResourceManagement;
using ValraLor.ResourceManagement.Service.APIService;

namespace ResourceManagementServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single,
        UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public partial class ResourceManagementService : IResourceManagementStudioApiService
    {
        public const string GlobalDomainName = "Global";

        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly List<StandInUser> m_Users = new List<StandInUser>();
        private readonly List<StandInDomain> m_Domains = new List<StandInDomain>();

        /// <summary>
        /// The user of the last successful logon: the one every later call is made by.
        /// </summary>
        private StandInUser m_Caller;

        private StandInDomain m_CallerDomain;

        public ResourceManagementService(string adminName, string adminPassword)
        {
            m_Domains.Add(new StandInDomain { Name = GlobalDomainName, Description = "The domain every user starts in" });
            m_Users.Add(new StandInUser { Name = adminName, Password = adminPassword, IsAdmin = true, IsActive = true });
            LogonToken = Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The token SecureLogon accepts, for the administrator the stand-in started with.
        /// </summary>
        public string LogonToken { get; private set; }

        /// <summary>
        /// Hosts this instance at the address of the library's service catalog on the given machine and port.
        /// </summary>
        public ServiceHost Open(string machine, int port)
        {
            var catalog = typeof(IResourceManagementStudioApiService).Assembly.GetManifestResourceStream(
                "TestShellAPICore.ResourceManagerLibrary.ServiceCatalog.xml");
            var address = (string)XDocument.Load(catalog).Root.Elements("Service")
                .Single(service => (string)service.Attribute("contract") == typeof(IResourceManagementStudioApiService).Name)
                .Attribute("address");
            address = address.Replace("%TeamServerMachine%", machine).Replace("%TeamServerPort%", port.ToString(CultureInfo.InvariantCulture));

            var host = new ServiceHost(this, new Uri(address));
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max };
            host.AddServiceEndpoint(typeof(IResourceManagementStudioApiService), binding, "");
            host.Open();
            return host;
        }

        public ApiCommandResult Logon(string username, string password, string domainName)
        {
            var user = m_Users.FirstOrDefault(candidate => candidate.Name == username);
            if (user == null || user.Password != password || !user.IsActive)
            {
                return Fail(TestShellAPIErrorCode.UserValidation, "Wrong user name or password, or the user is not active");
            }
            return LogonAs(user, domainName);
        }

        public ApiCommandResult SecureLogon(string token, string domainName)
        {
            if (token != LogonToken)
            {
                return Fail(TestShellAPIErrorCode.UserValidation, "The logon token is not valid");
            }
            return LogonAs(m_Users[0], domainName);
        }

        /// <summary>
        /// Keeps the caller: the stand-in cannot tell clients apart, and others may still be logged on.
        /// </summary>
        public ApiCommandResult Logoff(string token = null)
        {
            return Ok();
        }

        public ApiCommandResult GetServerDateAndTime()
        {
            return Ok(new ServerTimeInfo { ServerDateTime = FormatDate(DateTime.UtcNow) });
        }

        public ApiCommandResult GetServerTimeZones()
        {
            var timeZones = TimeZoneInfo.GetSystemTimeZones()
                .Select(zone => new TimeZoneDefinition { Id = zone.Id, DisplayName = zone.DisplayName });
            return Ok(new GetServerTimeZonesResponse { TimeZones = timeZones.ToArray() });
        }

        private ApiCommandResult LogonAs(StandInUser user, string domainName)
        {
            var domain = FindDomain(string.IsNullOrEmpty(domainName) ? GlobalDomainName : domainName);
            if (domain == null)
            {
                return Fail(TestShellAPIErrorCode.DomainNotFound, "Domain '{0}' was not found", domainName);
            }
            if (domain.IsArchived)
            {
                return Fail(TestShellAPIErrorCode.InvalidArgument, "Domain '{0}' is archived", domain.Name);
            }
            if (!user.IsAdmin && !domain.HasMember(user))
            {
                return Fail(TestShellAPIErrorCode.InsufficientPermissions, "User '{0}' is in no group of domain '{1}'", user.Name, domain.Name);
            }

            m_Caller = user;
            m_CallerDomain = domain;
            return Ok(new LogonResponseInfo
            {
                User = new LogonResponseInfoUser { Name = user.Name },
                Domain = new LogonResponseInfoDomain { Name = domain.Name, Description = domain.Description, DomainId = domain.Id.ToString() }
            });
        }

        private StandInDomain FindDomain(string name)
        {
            return m_Domains.FirstOrDefault(domain => domain.Name == name);
        }

        /// <summary>
        /// A time a caller sent, on the stand-in's clock, which is UTC; a time without a zone is
        /// taken as UTC, as the server's time that callers read is.
        /// </summary>
        private static DateTime Utc(DateTime time)
        {
            return time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time, DateTimeKind.Utc) : time.ToUniversalTime();
        }

        private static string FormatDate(DateTime time)
        {
            return time.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        private static ApiCommandResult Ok(ResponseInfo response = null)
        {
            return new ApiCommandResult { Success = true, ResponseInfo = response ?? new ResponseInfo() };
        }

        private static ApiCommandResult Fail(TestShellAPIErrorCode errorCode, string format, params object[] args)
        {
            return new ApiCommandResult { Success = false, ErrorCode = (int)errorCode, Error = string.Format(format, args) };
        }

        /// <summary>
        /// Runs an operation whose checks throw Refuse(...), and answers the refusal as a failure.
        /// </summary>
        private static ApiCommandResult Serve(Func<ApiCommandResult> job)
        {
            try
            {
                return job();
            }
            catch (Refusal refusal)
            {
                return refusal.Result;
            }
        }

        private static Refusal Refuse(TestShellAPIErrorCode errorCode, string format, params object[] args)
        {
            return new Refusal(Fail(errorCode, format, args));
        }

        private sealed class Refusal : Exception
        {
            public Refusal(ApiCommandResult result)
            {
                Result = result;
            }

            public ApiCommandResult Result { get; private set; }
        }
    }
}
