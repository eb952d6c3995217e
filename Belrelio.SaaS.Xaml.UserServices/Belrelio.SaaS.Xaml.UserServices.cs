namespace Belrelio.SaaS.Xaml.UserServices
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="Belrelio.SaaS.Xaml.UserServices.RegistrationService")]
    public interface RegistrationService
    {
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/RegisterStoreProduct", ReplyAction="urn:RegistrationService/RegisterStoreProductResponse")]
        System.IAsyncResult BeginRegisterStoreProduct(string productName, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterStoreProduct(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/ActivatePurchase", ReplyAction="urn:RegistrationService/ActivatePurchaseResponse")]
        System.IAsyncResult BeginActivatePurchase(string platform, string productName, string transactionId, System.AsyncCallback callback, object asyncState);
        
        void EndActivatePurchase(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/RegisterCoupone", ReplyAction="urn:RegistrationService/RegisterCouponeResponse")]
        System.IAsyncResult BeginRegisterCoupone(string productName, string couponeCode, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterCoupone(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/GetSubscriptions", ReplyAction="urn:RegistrationService/GetSubscriptionsResponse")]
        System.IAsyncResult BeginGetSubscriptions(System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.Subscription[] EndGetSubscriptions(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/GetSubscriptionUsers", ReplyAction="urn:RegistrationService/GetSubscriptionUsersResponse")]
        System.IAsyncResult BeginGetSubscriptionUsers(string productName, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.User[] EndGetSubscriptionUsers(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/IncluleUserToSubscription", ReplyAction="urn:RegistrationService/IncluleUserToSubscriptionResponse")]
        System.IAsyncResult BeginIncluleUserToSubscription(string productName, string userLogin, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.User EndIncluleUserToSubscription(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/ExcludeUserFromSubscription", ReplyAction="urn:RegistrationService/ExcludeUserFromSubscriptionResponse")]
        System.IAsyncResult BeginExcludeUserFromSubscription(string productName, int userId, System.AsyncCallback callback, object asyncState);
        
        void EndExcludeUserFromSubscription(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/GetCurrentSessionWithComputerId", ReplyAction="urn:RegistrationService/GetCurrentSessionWithComputerIdResponse")]
        System.IAsyncResult BeginGetCurrentSessionWithComputerId(string computerId, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.SessionInfo EndGetCurrentSessionWithComputerId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/GetCurrentSession", ReplyAction="urn:RegistrationService/GetCurrentSessionResponse")]
        System.IAsyncResult BeginGetCurrentSession(System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.SessionInfo EndGetCurrentSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/RestoreSessionWithComputerId", ReplyAction="urn:RegistrationService/RestoreSessionWithComputerIdResponse")]
        System.IAsyncResult BeginRestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.SessionInfo EndRestoreSessionWithComputerId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/RestoreSession", ReplyAction="urn:RegistrationService/RestoreSessionResponse")]
        System.IAsyncResult BeginRestoreSession(System.Guid sessionId, int userId, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.SessionInfo EndRestoreSession(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/LoginWithGoogle", ReplyAction="urn:RegistrationService/LoginWithGoogleResponse")]
        System.IAsyncResult BeginLoginWithGoogle(string authCode, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.ExternalLoginResult EndLoginWithGoogle(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/LoginWithLive", ReplyAction="urn:RegistrationService/LoginWithLiveResponse")]
        System.IAsyncResult BeginLoginWithLive(string authCode, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.ExternalLoginResult EndLoginWithLive(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/LoginWithApple", ReplyAction="urn:RegistrationService/LoginWithAppleResponse")]
        System.IAsyncResult BeginLoginWithApple(string authCode, string userName, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.ExternalLoginResult EndLoginWithApple(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/Login", ReplyAction="urn:RegistrationService/LoginResponse")]
        System.IAsyncResult BeginLogin(string email, string password, bool rememberMe, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.User EndLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/LoginWithComputerId", ReplyAction="urn:RegistrationService/LoginWithComputerIdResponse")]
        System.IAsyncResult BeginLoginWithComputerId(string email, string password, string computerId, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.User EndLoginWithComputerId(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/Logout", ReplyAction="urn:RegistrationService/LogoutResponse")]
        System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState);
        
        void EndLogout(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/Register", ReplyAction="urn:RegistrationService/RegisterResponse")]
        System.IAsyncResult BeginRegister(Belrelio.SaaS.Xaml.UserServices.RegistrationInfo info, System.AsyncCallback callback, object asyncState);
        
        Belrelio.SaaS.Xaml.UserServices.User EndRegister(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/ChangePassword", ReplyAction="urn:RegistrationService/ChangePasswordResponse")]
        System.IAsyncResult BeginChangePassword(string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState);
        
        void EndChangePassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/RecoverPassword", ReplyAction="urn:RegistrationService/RecoverPasswordResponse")]
        System.IAsyncResult BeginRecoverPassword(string email, System.AsyncCallback callback, object asyncState);
        
        void EndRecoverPassword(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/SendEmailToSupport", ReplyAction="urn:RegistrationService/SendEmailToSupportResponse")]
        System.IAsyncResult BeginSendEmailToSupport(string userName, string email, string subject, string body, System.AsyncCallback callback, object asyncState);
        
        void EndSendEmailToSupport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/ChangeEmail", ReplyAction="urn:RegistrationService/ChangeEmailResponse")]
        System.IAsyncResult BeginChangeEmail(string password, string newEmail, System.AsyncCallback callback, object asyncState);
        
        void EndChangeEmail(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/ChangeUserProfile", ReplyAction="urn:RegistrationService/ChangeUserProfileResponse")]
        System.IAsyncResult BeginChangeUserProfile(Belrelio.SaaS.Xaml.UserServices.UserProfile userProfile, System.AsyncCallback callback, object asyncState);
        
        void EndChangeUserProfile(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="urn:RegistrationService/WriteLog", ReplyAction="urn:RegistrationService/WriteLogResponse")]
        System.IAsyncResult BeginWriteLog(string logName, string info, System.AsyncCallback callback, object asyncState);
        
        void EndWriteLog(System.IAsyncResult result);
    }
}
