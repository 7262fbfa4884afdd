/*
 * Tests sessions of TestShellAPICore against the local server on the base class's Port: plain and
 * token logon, server time and time zones, and logoff. It also checks the error codes and messages
 * for a wrong password, an unknown domain, a missing time zone and a server that is not listening,
 * plus two static helpers. Each test builds its own client and sets the server time zone before
 * logging on, except the test where the missing zone is the point.
 */
using System;
using System.Globalization;
using ValraLor.Contracts.ResourceManagement;
using Xunit;

namespace TestShellAPICore.Tests
{
    public class SessionTests : StandIn
    {
        [Fact]
        public void LogsOnReadsTheServerTimeAndLogsOff()
        {
            TestShellAPICore.Init();
            var api = new TestShellAPICore("localhost", Port);
            api.SetServerTimeZoneId("UTC");
            api.Logon("admin", "admin", "Global");

            string serverTime, resultXml;
            api.GetServerDateAndTime(out serverTime, out resultXml);
            // The zone is UTC, so the parsed server time must lie within a minute of
            // DateTime.UtcNow.
            var time = DateTime.ParseExact(serverTime, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((time - DateTime.UtcNow).TotalMinutes) < 1);
            Assert.Contains("<ServerDateTime>" + serverTime + "</ServerDateTime>", resultXml);

            // A second session checks the user after the first client logs off.
            var other = LogOn();
            api.Logoff();
            string[,] details;
            other.GetUserDetails("admin", out details, out resultXml);
            Assert.Equal("Global", details[1, 5]);
            // Only the logged-off client is refused; the other session above could still read the
            // user details.
            var error = Assert.Throws<TestShellAPIException>(() => api.GetServerDateAndTime(out serverTime, out resultXml));
            Assert.Equal("You are not currently logged into server", error.Message);
        }

        [Fact]
        public void SecureLogonTakesTheServersToken()
        {
            var api = new TestShellAPICore("localhost", Port);
            api.SetServerTimeZoneId("UTC");
            // A token other than the server's is refused as UserValidation.
            Assert.Equal(TestShellAPIErrorCode.UserValidation,
                Assert.Throws<TestShellAPIException>(() => api.SecureLogon("not-the-token", "")).ErrorCode);

            api.SecureLogon(Server.LogonToken, "");
            string[,] timeZones;
            api.GetServerTimeZones(out timeZones);
            // The server runs on localhost, so its zone list matches this machine's in count and
            // in the Id of the first zone.
            Assert.Equal(TimeZoneInfo.GetSystemTimeZones().Count, timeZones.GetLength(0));
            Assert.Equal(TimeZoneInfo.GetSystemTimeZones()[0].Id, timeZones[0, 0]);
        }

        [Fact]
        public void AWrongPasswordReachesTheCallerAsUserValidation()
        {
            var api = new TestShellAPICore("localhost", Port);
            api.SetServerTimeZoneId("UTC");
            // An empty domain is passed, so the refusal comes from the password alone.
            var error = Assert.Throws<TestShellAPIException>(() => api.Logon("admin", "wrong", ""));
            Assert.Equal(TestShellAPIErrorCode.UserValidation, error.ErrorCode);
        }

        [Fact]
        public void AnUnknownDomainIsRefused()
        {
            var api = new TestShellAPICore("localhost", Port);
            api.SetServerTimeZoneId("UTC");
            Assert.Equal(TestShellAPIErrorCode.DomainNotFound,
                Assert.Throws<TestShellAPIException>(() => api.Logon("admin", "admin", "Nowhere")).ErrorCode);
        }

        [Fact]
        public void OnMonoEveryCallWaitsForATimeZone()
        {
            var api = new TestShellAPICore("localhost", Port);
            // Without a zone, the client fails before logon with General and a message about
            // detecting the zone on Mono.
            api.SetServerTimeZoneId(null);
            var error = Assert.Throws<TestShellAPIException>(() => api.Logon("admin", "admin", ""));
            Assert.Equal(TestShellAPIErrorCode.General, error.ErrorCode);
            Assert.StartsWith("Time zone cannot be automatically detected when running on Mono", error.Message);
        }

        [Fact]
        public void AServerThatIsNotListeningIsACommunicationError()
        {
            // Nothing listens on the FreePort port, so logon fails with CommunicationError.
            var api = new TestShellAPICore("localhost", FreePort());
            api.SetServerTimeZoneId("UTC");
            var error = Assert.Throws<TestShellAPIException>(() => api.Logon("admin", "admin", ""));
            Assert.Equal(TestShellAPIErrorCode.CommunicationError, error.ErrorCode);
            Assert.StartsWith("resource manager service is not available(", error.Message);
        }

        [Fact]
        public void NamespacesAreRemovedFromXml()
        {
            // Prefixes, xmlns declarations and the xsi:type attribute are dropped while k is kept;
            // the output is indented by two spaces with the platform's newline.
            var xml = TestShellAPICore.RemoveAllNamespaces(
                "<a:R xmlns:a='urn:a' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xsi:type='T' k='v'><a:C>text</a:C></a:R>");
            Assert.Equal("<R k=\"v\">\r\n  <C>text</C>\r\n</R>".Replace("\r\n", Environment.NewLine), xml);
        }

        [Fact]
        public void TheExecutingDirectoryIsTheProgramsFolder()
        {
            // The executing directory is expected to equal AppDomain.CurrentDomain.BaseDirectory.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory, TestShellAPICore.GetExecutingDirectory());
        }
    }
}
