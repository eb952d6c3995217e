// Stand-in for the registration server (a sign-in and billing service that is not rebuilt):
// the server side of the RegistrationService contract that the client keeps in
// Belrelio.SaaS.Xaml.UserServices.cs, written as plain synchronous operations for SoapCore,
// with the same contract namespace ("") and the same SOAP actions.
using System;
using System.ServiceModel;
using Belrelio.SaaS.Xaml.UserServices;

namespace RegistrationServer
{
    [ServiceContract(Namespace = "", Name = "RegistrationService")]
    public interface IRegistrationService
    {
        [OperationContract(Action = "urn:RegistrationService/RegisterStoreProduct", ReplyAction = "urn:RegistrationService/RegisterStoreProductResponse")]
        void RegisterStoreProduct(string productName);

        [OperationContract(Action = "urn:RegistrationService/ActivatePurchase", ReplyAction = "urn:RegistrationService/ActivatePurchaseResponse")]
        void ActivatePurchase(string platform, string productName, string transactionId);

        [OperationContract(Action = "urn:RegistrationService/RegisterCoupone", ReplyAction = "urn:RegistrationService/RegisterCouponeResponse")]
        void RegisterCoupone(string productName, string couponeCode);

        [OperationContract(Action = "urn:RegistrationService/GetSubscriptions", ReplyAction = "urn:RegistrationService/GetSubscriptionsResponse")]
        Subscription[] GetSubscriptions();

        [OperationContract(Action = "urn:RegistrationService/GetSubscriptionUsers", ReplyAction = "urn:RegistrationService/GetSubscriptionUsersResponse")]
        User[] GetSubscriptionUsers(string productName);

        [OperationContract(Action = "urn:RegistrationService/IncluleUserToSubscription", ReplyAction = "urn:RegistrationService/IncluleUserToSubscriptionResponse")]
        User IncluleUserToSubscription(string productName, string userLogin);

        [OperationContract(Action = "urn:RegistrationService/ExcludeUserFromSubscription", ReplyAction = "urn:RegistrationService/ExcludeUserFromSubscriptionResponse")]
        void ExcludeUserFromSubscription(string productName, int userId);

        [OperationContract(Action = "urn:RegistrationService/GetCurrentSessionWithComputerId", ReplyAction = "urn:RegistrationService/GetCurrentSessionWithComputerIdResponse")]
        SessionInfo GetCurrentSessionWithComputerId(string computerId);

        [OperationContract(Action = "urn:RegistrationService/GetCurrentSession", ReplyAction = "urn:RegistrationService/GetCurrentSessionResponse")]
        SessionInfo GetCurrentSession();

        [OperationContract(Action = "urn:RegistrationService/RestoreSessionWithComputerId", ReplyAction = "urn:RegistrationService/RestoreSessionWithComputerIdResponse")]
        SessionInfo RestoreSessionWithComputerId(Guid sessionId, int userId, string computerId);

        [OperationContract(Action = "urn:RegistrationService/RestoreSession", ReplyAction = "urn:RegistrationService/RestoreSessionResponse")]
        SessionInfo RestoreSession(Guid sessionId, int userId);

        [OperationContract(Action = "urn:RegistrationService/LoginWithGoogle", ReplyAction = "urn:RegistrationService/LoginWithGoogleResponse")]
        ExternalLoginResult LoginWithGoogle(string authCode);

        [OperationContract(Action = "urn:RegistrationService/LoginWithLive", ReplyAction = "urn:RegistrationService/LoginWithLiveResponse")]
        ExternalLoginResult LoginWithLive(string authCode);

        [OperationContract(Action = "urn:RegistrationService/LoginWithApple", ReplyAction = "urn:RegistrationService/LoginWithAppleResponse")]
        ExternalLoginResult LoginWithApple(string authCode, string userName);

        [OperationContract(Action = "urn:RegistrationService/Login", ReplyAction = "urn:RegistrationService/LoginResponse")]
        User Login(string email, string password, bool rememberMe);

        [OperationContract(Action = "urn:RegistrationService/LoginWithComputerId", ReplyAction = "urn:RegistrationService/LoginWithComputerIdResponse")]
        User LoginWithComputerId(string email, string password, string computerId);

        [OperationContract(Action = "urn:RegistrationService/Logout", ReplyAction = "urn:RegistrationService/LogoutResponse")]
        void Logout();

        [OperationContract(Action = "urn:RegistrationService/Register", ReplyAction = "urn:RegistrationService/RegisterResponse")]
        User Register(RegistrationInfo info);

        [OperationContract(Action = "urn:RegistrationService/ChangePassword", ReplyAction = "urn:RegistrationService/ChangePasswordResponse")]
        void ChangePassword(string oldPassword, string newPassword);

        [OperationContract(Action = "urn:RegistrationService/RecoverPassword", ReplyAction = "urn:RegistrationService/RecoverPasswordResponse")]
        void RecoverPassword(string email);

        [OperationContract(Action = "urn:RegistrationService/SendEmailToSupport", ReplyAction = "urn:RegistrationService/SendEmailToSupportResponse")]
        void SendEmailToSupport(string userName, string email, string subject, string body);

        [OperationContract(Action = "urn:RegistrationService/ChangeEmail", ReplyAction = "urn:RegistrationService/ChangeEmailResponse")]
        void ChangeEmail(string password, string newEmail);

        [OperationContract(Action = "urn:RegistrationService/ChangeUserProfile", ReplyAction = "urn:RegistrationService/ChangeUserProfileResponse")]
        void ChangeUserProfile(UserProfile userProfile);

        [OperationContract(Action = "urn:RegistrationService/WriteLog", ReplyAction = "urn:RegistrationService/WriteLogResponse")]
        void WriteLog(string logName, string info);
    }
}
