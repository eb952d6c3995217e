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
    // Drives the generated RegistrationServiceClient (001) in its event form (XAsync -> XCompleted)
    // and its Begin/End form against the stand-in registration server (stubs/RegistrationServer),
    // which each test starts in-process on 127.0.0.1 at a free port and stops again.
    public class RegistrationServiceClientTests : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        private readonly WebApplication server;

        private readonly string url;

        private readonly List<RegistrationServiceClient> clients = new List<RegistrationServiceClient>();

        public RegistrationServiceClientTests()
        {
            server = RegistrationServer.Program.Build(0);
            Assert.True(server.StartAsync().Wait(Timeout));
            url = server.Urls.First() + RegistrationServer.Program.Path;
        }

        public void Dispose()
        {
            foreach (RegistrationServiceClient client in clients)
            {
                client.Abort();
            }
            server.StopAsync().Wait(Timeout);
            server.DisposeAsync().AsTask().Wait(Timeout);
        }

        private RegistrationServiceClient Client(bool cookies = true)
        {
            BasicHttpBinding binding = new BasicHttpBinding { AllowCookies = cookies, OpenTimeout = Timeout, SendTimeout = Timeout, ReceiveTimeout = Timeout, CloseTimeout = Timeout };
            RegistrationServiceClient client = new RegistrationServiceClient(binding, new EndpointAddress(url));
            clients.Add(client);
            return client;
        }

        // Event form: starts XAsync away from the test's synchronization context and waits for XCompleted.
        private static T Completed<T>(Action<EventHandler<T>> subscribe, Action call) where T : AsyncCompletedEventArgs
        {
            TaskCompletionSource<T> done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            subscribe((sender, e) => done.TrySetResult(e));
            Assert.True(Task.Run(call).Wait(Timeout));
            Assert.True(done.Task.Wait(Timeout), "no Completed event");
            return done.Task.Result;
        }

        [Fact]
        public void SignIn_AnswersTrialUser_ExternalSignInIsRefused()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            LoginCompletedEventArgs login = Completed<LoginCompletedEventArgs>(h => client.LoginCompleted += h, () => client.LoginAsync("ann@example.com", "secret", true));
            Assert.True(login.Result.IsTrial);
            Assert.Equal("ann@example.com", login.Result.Login);
            User again = service.EndLoginWithComputerId(service.BeginLoginWithComputerId("ann@example.com", "secret", "PC-1", null, null));
            Assert.Equal(login.Result.Id, again.Id);

            LoginWithGoogleCompletedEventArgs google = Completed<LoginWithGoogleCompletedEventArgs>(h => client.LoginWithGoogleCompleted += h, () => client.LoginWithGoogleAsync("code"));
            ExternalLoginResult apple = service.EndLoginWithApple(service.BeginLoginWithApple("code", "ann", null, null));
            foreach (ExternalLoginResult refused in new[] { google.Result, apple })
            {
                Assert.Null(refused.Id);
                Assert.Contains("not available", refused.ExceptionMsg);
            }
        }

        [Fact]
        public void Register_CreatesTrialUserWithSession()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            RegistrationInfo info = new RegistrationInfo { Email = "bob@example.com", Name = "Bob", Phone = "123", _password = "secret" };
            RegisterCompletedEventArgs register = Completed<RegisterCompletedEventArgs>(h => client.RegisterCompleted += h, () => client.RegisterAsync(info));
            Assert.True(register.Result.IsTrial);
            SessionInfo session = service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null));
            Assert.Equal(register.Result.Id, session.UserId);
            Assert.Equal("bob@example.com", session.UserLogin);
        }

        [Fact]
        public void Session_IsReadAndRestoredOnAnotherClient()
        {
            RegistrationService first = Client();
            User user = first.EndLogin(first.BeginLogin("cid@example.com", "secret", false, null, null));
            SessionInfo session = first.EndGetCurrentSession(first.BeginGetCurrentSession(null, null));
            Assert.Equal(user.Id, session.UserId);

            RegistrationServiceClient second = Client();
            RegistrationService service = second;
            Assert.Null(service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null)));
            RestoreSessionCompletedEventArgs restored = Completed<RestoreSessionCompletedEventArgs>(h => second.RestoreSessionCompleted += h, () => second.RestoreSessionAsync(session.guid, user.Id));
            Assert.Equal(session.guid, restored.Result.guid);
            GetCurrentSessionWithComputerIdCompletedEventArgs current = Completed<GetCurrentSessionWithComputerIdCompletedEventArgs>(h => second.GetCurrentSessionWithComputerIdCompleted += h, () => second.GetCurrentSessionWithComputerIdAsync("PC-2"));
            Assert.Equal("cid@example.com", current.Result.UserLogin);
        }

        [Fact]
        public void SignOut_EndsTheSession()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            User user = service.EndLogin(service.BeginLogin("dan@example.com", "secret", true, null, null));
            Guid id = service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null)).guid;
            AsyncCompletedEventArgs logout = Completed<AsyncCompletedEventArgs>(h => client.LogoutCompleted += h, () => client.LogoutAsync());
            Assert.Null(logout.Error);
            GetCurrentSessionCompletedEventArgs current = Completed<GetCurrentSessionCompletedEventArgs>(h => client.GetCurrentSessionCompleted += h, () => client.GetCurrentSessionAsync());
            Assert.Null(current.Result);
            Assert.Null(service.EndRestoreSessionWithComputerId(service.BeginRestoreSessionWithComputerId(id, user.Id, "PC-1", null, null)));
        }

        [Fact]
        public void AccountUpkeep_ChangesPasswordEmailProfile_RecoversPassword()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            service.EndLogin(service.BeginLogin("eve@example.com", "old", true, null, null));
            AsyncCompletedEventArgs password = Completed<AsyncCompletedEventArgs>(h => client.ChangePasswordCompleted += h, () => client.ChangePasswordAsync("old", "new"));
            Assert.Null(password.Error);
            service.EndChangeEmail(service.BeginChangeEmail("new", "eve@example.org", null, null));
            Assert.Equal("eve@example.org", service.EndGetCurrentSession(service.BeginGetCurrentSession(null, null)).UserLogin);
            AsyncCompletedEventArgs profile = Completed<AsyncCompletedEventArgs>(h => client.ChangeUserProfileCompleted += h, () => client.ChangeUserProfileAsync(new UserProfile { Name = "Eve", JobPos = "Analyst" }));
            Assert.Null(profile.Error);
            service.EndRecoverPassword(service.BeginRecoverPassword("eve@example.org", null, null));
        }

        [Fact]
        public void Billing_IsRefused_SubscriptionsAreEmpty()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            service.EndLogin(service.BeginLogin("fay@example.com", "secret", true, null, null));
            AsyncCompletedEventArgs product = Completed<AsyncCompletedEventArgs>(h => client.RegisterStoreProductCompleted += h, () => client.RegisterStoreProductAsync("Pro"));
            AsyncCompletedEventArgs coupon = Completed<AsyncCompletedEventArgs>(h => client.RegisterCouponeCompleted += h, () => client.RegisterCouponeAsync("Pro", "FREE"));
            AsyncCompletedEventArgs exclude = Completed<AsyncCompletedEventArgs>(h => client.ExcludeUserFromSubscriptionCompleted += h, () => client.ExcludeUserFromSubscriptionAsync("Pro", 1));
            foreach (AsyncCompletedEventArgs refused in new[] { product, coupon, exclude })
            {
                Assert.Contains("unpaid", Assert.IsType<FaultException>(refused.Error).Message);
            }
            Assert.Throws<FaultException>(() => service.EndActivatePurchase(service.BeginActivatePurchase("iOS", "Pro", "T-1", null, null)));
            Assert.Throws<FaultException>(() => service.EndIncluleUserToSubscription(service.BeginIncluleUserToSubscription("Pro", "gil@example.com", null, null)));

            GetSubscriptionsCompletedEventArgs subscriptions = Completed<GetSubscriptionsCompletedEventArgs>(h => client.GetSubscriptionsCompleted += h, () => client.GetSubscriptionsAsync());
            Assert.Empty(subscriptions.Result);
            Assert.Empty(service.EndGetSubscriptionUsers(service.BeginGetSubscriptionUsers("Pro", null, null)));
        }

        [Fact]
        public void SupportMailAndRemoteLog_AreAccepted()
        {
            RegistrationServiceClient client = Client();
            RegistrationService service = client;
            AsyncCompletedEventArgs mail = Completed<AsyncCompletedEventArgs>(h => client.SendEmailToSupportCompleted += h, () => client.SendEmailToSupportAsync("Gil", "gil@example.com", "Help", "It does not start."));
            Assert.Null(mail.Error);
            service.EndWriteLog(service.BeginWriteLog("startup", "ready", null, null));
        }

        [Fact]
        public void Errors_CookiesWithoutCookieBinding_UpkeepWithoutSession()
        {
            RegistrationServiceClient noCookies = Client(false);
            Assert.Throws<InvalidOperationException>(() => noCookies.CookieContainer = new CookieContainer());

            RegistrationServiceClient client = Client();
            AsyncCompletedEventArgs password = Completed<AsyncCompletedEventArgs>(h => client.ChangePasswordCompleted += h, () => client.ChangePasswordAsync("old", "new"));
            Assert.Equal("Not signed in.", Assert.IsType<FaultException>(password.Error).Message);
        }
    }
}
