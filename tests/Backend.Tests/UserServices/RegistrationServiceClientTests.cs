/*
 * Runs the generated registration client against an in-process server, covering both the
 * event-based calls and the Begin/End calls. Each test instance builds and starts its own server,
 * then obtains clients through a helper that records them. Dispose aborts those clients and shuts
 * the server down. Event calls go through a helper that turns the Completed event into a task that
 * can be awaited with a timeout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading.Tasks;
using Belrelio.SaaS.Xaml.UserServices;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Backend.Tests.UserServices
{
    // Drives the generated RegistrationServiceClient in its event form (XAsync -> XCompleted)
    // and its Begin/End form against the stand-in registration server (stubs/RegistrationServer),
    // which each test starts in-process on 127.0.0.1 at a free port and stops again.
    public class RegistrationServiceClientTests : IDisposable
    {
        /// <summary>
        /// A single bound used for every binding timeout and every blocking wait, so a hung call
        /// fails the test instead of stalling it.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly WebApplication server;

        private readonly string url;

        /// <summary>
        /// Every client made through Client is kept here so that Dispose can abort it.
        /// </summary>
        private readonly List<RegistrationServiceClient> clients = new List<RegistrationServiceClient>();

        public RegistrationServiceClientTests()
        {
            server = RegistrationServer.Program.Build(0);
            // Wait returns false on timeout, so a server that does not start within the bound
            // fails the constructor.
            Assert.True(server.StartAsync().Wait(Timeout));
            // The endpoint is the first address the started server reports, with the service path
            // appended.
            url = server.Urls.First() + RegistrationServer.Program.Path;
        }

        public void Dispose()
        {
            foreach (RegistrationServiceClient client in clients)
            {
                // Abort tears the channel down without a graceful close, so a faulted client does
                // not throw during cleanup.
                client.Abort();
            }
            // The stop and dispose results are not asserted, so a slow shutdown never fails a
            // test.
            server.StopAsync().Wait(Timeout);
            server.DisposeAsync().AsTask().Wait(Timeout);
        }

        private RegistrationServiceClient Client(bool cookies = true)
        {
            // Cookies can be switched off here so that a test can check how the client behaves
            // without them.
            BasicHttpBinding binding = new BasicHttpBinding { AllowCookies = cookies, OpenTimeout = Timeout, SendTimeout = Timeout, ReceiveTimeout = Timeout, CloseTimeout = Timeout };
            RegistrationServiceClient client = new RegistrationServiceClient(binding, new EndpointAddress(url));
            clients.Add(client);
            return client;
        }

        // Event form: starts XAsync away from the test's synchronization context and waits for XCompleted.
        private static T Completed<T>(Action<EventHandler<T>> subscribe, Action call) where T : AsyncCompletedEventArgs
        {
            // Continuations run asynchronously, so the thread that raises the event is never used
            // to run the test's waiting code.
            TaskCompletionSource<T> done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            // TrySetResult ignores any event after the first instead of throwing.
            subscribe((sender, e) => done.TrySetResult(e));
            // This asserts only that the XAsync call returned in time; its result arrives later,
            // through the event.
            Assert.True(Task.Run(call).Wait(Timeout));
            Assert.True(done.Task.Wait(Timeout), "no Completed event");
            return done.Task.Result;
        }

        [Fact]
        public void Register_Session_SignOut_SignIn()
        {
            RegistrationServiceClient client = Client();
            // Viewing the client as RegistrationService exposes the Begin/End pair; each End call
            // blocks until the reply arrives.
            RegistrationService service = client;
            RegistrationInfo info = new RegistrationInfo { Email = "bob@example.com", Name = "Bob", Phone = "123", _password = "secret" };
            RegisterCompletedEventArgs register = Completed<RegisterCompletedEventArgs>(h => client.RegisterCompleted += h, () => client.RegisterAsync(info));
            Assert.True(register.Result.IsTrial);
            Assert.Equal("bob@example.com", service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null)).UserLogin);

            Assert.Null(Completed<AsyncCompletedEventArgs>(h => client.LogoutCompleted += h, () => client.LogoutAsync()).Error);
            // After logout, the same client sees no current session.
            Assert.Null(Completed<GetCurrentSessionCompletedEventArgs>(h => client.GetCurrentSessionCompleted += h, () => client.GetCurrentSessionAsync()).Result);
            LoginCompletedEventArgs login = Completed<LoginCompletedEventArgs>(h => client.LoginCompleted += h, () => client.LoginAsync("bob@example.com", "secret", true));
            // Signing in again yields the Id given at registration.
            Assert.Equal(register.Result.Id, login.Result.Id);
        }

        [Fact]
        public void AccountUpkeep_ChangesPasswordAndEmail()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            // The test signs in without registering first.
            service.EndLogin(service.BeginLogin("eve@example.com", "old", true, null, null));
            AsyncCompletedEventArgs password = Completed<AsyncCompletedEventArgs>(h => client.ChangePasswordCompleted += h, () => client.ChangePasswordAsync("old", "new"));
            Assert.Null(password.Error);
            // The password passed here is "new", the one set by the change just before.
            service.EndChangeEmail(service.BeginChangeEmail("new", "eve@example.org", null, null));
            Assert.Equal("eve@example.org", service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null)).UserLogin);
        }

        // A refusal is a fault that reaches the completed event's Error.
        [Fact]
        public void Billing_IsAnsweredUnpaid()
        {
            RegistrationServiceClient client = Client();
            AsyncCompletedEventArgs product = Completed<AsyncCompletedEventArgs>(h => client.RegisterStoreProductCompleted += h, () => client.RegisterStoreProductAsync("Pro"));
            // IsType requires exactly FaultException, so a subclass of it would fail this check.
            Assert.Contains("unpaid", Assert.IsType<FaultException>(product.Error).Message);
            Assert.Empty(Completed<GetSubscriptionsCompletedEventArgs>(h => client.GetSubscriptionsCompleted += h, () => client.GetSubscriptionsAsync()).Result);
        }

        [Fact]
        public void SupportMailAndRemoteLog_AreAccepted()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            AsyncCompletedEventArgs mail = Completed<AsyncCompletedEventArgs>(h => client.SendEmailToSupportCompleted += h, () => client.SendEmailToSupportAsync("Gil", "gil@example.com", "Help", "It does not start."));
            Assert.Null(mail.Error);
            // EndWriteLog throws if the call faulted, so returning normally is the check.
            service.EndWriteLog(service.BeginWriteLog("startup", "ready", null, null));
        }

        [Fact]
        public void CookiesNeedACookieBinding()
        {
            RegistrationServiceClient noCookies = Client(false);
            // The test expects setting a CookieContainer to throw when the binding has cookies
            // disabled.
            Assert.Throws<InvalidOperationException>(() => noCookies.CookieContainer = new CookieContainer());
        }
    }
}
