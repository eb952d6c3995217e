// Stand-in registration server: the service behind the RegistrationService contract.
// Every account is a plain unpaid trial user (User.IsTrial = true); no password or key is
// checked or kept. The session travels in a cookie. Purchase, store product, coupon and seat
// operations are refused with a SOAP fault, subscription lists are empty, external sign-in
// is refused in its result. Support mail and logs are kept in memory; nothing is sent.
using System;
using System.ServiceModel;
using Belrelio.SaaS.Xaml.UserServices;
using Microsoft.AspNetCore.Http;

namespace RegistrationServer
{
    public class RegistrationService : IRegistrationService
    {
        private const string SessionCookie = "RegistrationSession";

        private readonly RegistrationStore store;

        private readonly IHttpContextAccessor http;

        public RegistrationService(RegistrationStore store, IHttpContextAccessor http)
        {
            this.store = store;
            this.http = http;
        }

        public void RegisterStoreProduct(string productName)
        {
            throw Unpaid();
        }

        public void ActivatePurchase(string platform, string productName, string transactionId)
        {
            throw Unpaid();
        }

        public void RegisterCoupone(string productName, string couponeCode)
        {
            throw Unpaid();
        }

        public Subscription[] GetSubscriptions()
        {
            return new Subscription[0];
        }

        public User[] GetSubscriptionUsers(string productName)
        {
            return new User[0];
        }

        public User IncluleUserToSubscription(string productName, string userLogin)
        {
            throw Unpaid();
        }

        public void ExcludeUserFromSubscription(string productName, int userId)
        {
            throw Unpaid();
        }

        public SessionInfo GetCurrentSessionWithComputerId(string computerId)
        {
            return GetCurrentSession();
        }

        public SessionInfo GetCurrentSession()
        {
            Guid id;
            lock (store)
            {
                SessionInfo session;
                if (Guid.TryParse(http.HttpContext.Request.Cookies[SessionCookie], out id) && store.Sessions.TryGetValue(id, out session))
                {
                    return session;
                }
                return null;
            }
        }

        public SessionInfo RestoreSessionWithComputerId(Guid sessionId, int userId, string computerId)
        {
            return RestoreSession(sessionId, userId);
        }

        public SessionInfo RestoreSession(Guid sessionId, int userId)
        {
            lock (store)
            {
                SessionInfo session;
                if (!store.Sessions.TryGetValue(sessionId, out session) || session.UserId != userId)
                {
                    return null;
                }
                http.HttpContext.Response.Cookies.Append(SessionCookie, sessionId.ToString());
                return session;
            }
        }

        public ExternalLoginResult LoginWithGoogle(string authCode)
        {
            return ExternalRefused("Google");
        }

        public ExternalLoginResult LoginWithLive(string authCode)
        {
            return ExternalRefused("Live");
        }

        public ExternalLoginResult LoginWithApple(string authCode, string userName)
        {
            return ExternalRefused("Apple");
        }

        public User Login(string email, string password, bool rememberMe)
        {
            return SignIn(email);
        }

        public User LoginWithComputerId(string email, string password, string computerId)
        {
            return SignIn(email);
        }

        public void Logout()
        {
            SessionInfo session = GetCurrentSession();
            lock (store)
            {
                if (session != null)
                {
                    store.Sessions.Remove(session.guid);
                }
            }
            http.HttpContext.Response.Cookies.Delete(SessionCookie);
        }

        public User Register(RegistrationInfo info)
        {
            lock (store)
            {
                if (store.Users.ContainsKey(info.Email))
                {
                    throw new FaultException("An account with this e-mail already exists.");
                }
                User user = SignIn(info.Email);
                store.Profiles[user.Id] = new UserProfile { Address = info.Address, JobPos = info.JobPos, Name = info.Name, Phone = info.Phone, Skype = info.Skype, Url = info.Url };
                return user;
            }
        }

        public void ChangePassword(string oldPassword, string newPassword)
        {
            SignedIn();
        }

        public void RecoverPassword(string email)
        {
            lock (store)
            {
                User user;
                if (!store.Users.TryGetValue(email, out user))
                {
                    throw new FaultException("No account with this e-mail.");
                }
                store.Mails.Add(new string[] { user.Login, email, "Password recovery", null });
            }
        }

        public void SendEmailToSupport(string userName, string email, string subject, string body)
        {
            lock (store)
            {
                store.Mails.Add(new string[] { userName, email, subject, body });
            }
        }

        public void ChangeEmail(string password, string newEmail)
        {
            lock (store)
            {
                SessionInfo session = SignedIn();
                if (store.Users.ContainsKey(newEmail))
                {
                    throw new FaultException("An account with this e-mail already exists.");
                }
                User user = store.Users[session.UserLogin];
                store.Users.Remove(user.Login);
                user.Login = newEmail;
                store.Users[newEmail] = user;
                foreach (SessionInfo other in store.Sessions.Values)
                {
                    if (other.UserId == user.Id)
                    {
                        other.UserLogin = newEmail;
                    }
                }
            }
        }

        public void ChangeUserProfile(UserProfile userProfile)
        {
            lock (store)
            {
                store.Profiles[SignedIn().UserId] = userProfile;
            }
        }

        public void WriteLog(string logName, string info)
        {
            lock (store)
            {
                store.Logs.Add(new string[] { logName, info });
            }
        }

        private User SignIn(string email)
        {
            lock (store)
            {
                User user;
                if (!store.Users.TryGetValue(email, out user))
                {
                    user = new User { Id = store.Users.Count + 1, Login = email, IsTrial = true };
                    store.Users[email] = user;
                }
                user.LastLogin = DateTime.UtcNow.ToString("u");
                SessionInfo session = new SessionInfo { guid = Guid.NewGuid(), UserId = user.Id, UserLogin = user.Login };
                store.Sessions[session.guid] = session;
                http.HttpContext.Response.Cookies.Append(SessionCookie, session.guid.ToString());
                return user;
            }
        }

        private SessionInfo SignedIn()
        {
            SessionInfo session = GetCurrentSession();
            if (session == null)
            {
                throw new FaultException("Not signed in.");
            }
            return session;
        }

        private static FaultException Unpaid()
        {
            return new FaultException("Purchases, coupons and seats are not available: this is an unpaid trial account.");
        }

        private static ExternalLoginResult ExternalRefused(string provider)
        {
            return new ExternalLoginResult { ExceptionMsg = "Sign-in with " + provider + " is not available." };
        }
    }
}
