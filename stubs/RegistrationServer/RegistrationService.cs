// Stand-in registration server: the service behind the RegistrationService contract.
// Every account is a plain unpaid trial user (User.IsTrial = true); no password or key is
// checked or kept. The session travels in a cookie. Purchase, store product, coupon and seat
// operations are refused with a SOAP fault, subscription lists are empty, external sign-in
// is refused in its result. Support mail and log lines are written to the console, one line
// each with their fields; nothing is sent.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Belrelio.SaaS.Xaml.UserServices;
using Microsoft.AspNetCore.Http;

namespace RegistrationServer
{
    public class RegistrationService : IRegistrationService
    {
        private const string SessionCookie = "RegistrationSession";

        private readonly Dictionary<string, User> users = new Dictionary<string, User>();

        private readonly Dictionary<Guid, SessionInfo> sessions = new Dictionary<Guid, SessionInfo>();

        private readonly IHttpContextAccessor http;

        public RegistrationService(IHttpContextAccessor http)
        {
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
            lock (users)
            {
                SessionInfo session;
                if (Guid.TryParse(http.HttpContext.Request.Cookies[SessionCookie], out id) && sessions.TryGetValue(id, out session))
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
            lock (users)
            {
                SessionInfo session;
                if (!sessions.TryGetValue(sessionId, out session) || session.UserId != userId)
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
            lock (users)
            {
                if (session != null)
                {
                    sessions.Remove(session.guid);
                }
            }
            http.HttpContext.Response.Cookies.Delete(SessionCookie);
        }

        public User Register(RegistrationInfo info)
        {
            return SignIn(info.Email);
        }

        public void ChangePassword(string oldPassword, string newPassword)
        {
            SignedIn();
        }

        public void RecoverPassword(string email)
        {
            Console.WriteLine("Mail to {0}: Password recovery", email);
        }

        public void SendEmailToSupport(string userName, string email, string subject, string body)
        {
            Console.WriteLine("Mail from {0} <{1}>: {2}: {3}", userName, email, subject, body);
        }

        public void ChangeEmail(string password, string newEmail)
        {
            lock (users)
            {
                SessionInfo session = SignedIn();
                User user = users[session.UserLogin];
                users.Remove(user.Login);
                user.Login = newEmail;
                users[newEmail] = user;
                foreach (SessionInfo other in sessions.Values)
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
            SignedIn();
        }

        public void WriteLog(string logName, string info)
        {
            Console.WriteLine("Log {0}: {1}", logName, info);
        }

        private User SignIn(string email)
        {
            lock (users)
            {
                User user;
                if (!users.TryGetValue(email, out user))
                {
                    user = new User { Id = users.Count + 1, Login = email, IsTrial = true };
                    users[email] = user;
                }
                SessionInfo session = new SessionInfo { guid = Guid.NewGuid(), UserId = user.Id, UserLogin = user.Login };
                sessions[session.guid] = session;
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
