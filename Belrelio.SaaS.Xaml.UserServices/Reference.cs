namespace Belrelio.SaaS.Xaml.UserServices {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExternalLoginResult", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class ExternalLoginResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ExceptionMsgField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IdField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ExceptionMsg {
            get {
                return this.ExceptionMsgField;
            }
            set {
                if ((object.ReferenceEquals(this.ExceptionMsgField, value) != true)) {
                    this.ExceptionMsgField = value;
                    this.RaisePropertyChanged("ExceptionMsg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
            get {
                return this.IdField;
            }
            set {
                if ((object.ReferenceEquals(this.IdField, value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RegistrationInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class RegistrationInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobPosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SkypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _passwordField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobPos {
            get {
                return this.JobPosField;
            }
            set {
                if ((object.ReferenceEquals(this.JobPosField, value) != true)) {
                    this.JobPosField = value;
                    this.RaisePropertyChanged("JobPos");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Skype {
            get {
                return this.SkypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SkypeField, value) != true)) {
                    this.SkypeField = value;
                    this.RaisePropertyChanged("Skype");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.UserNameField, value) != true)) {
                    this.UserNameField = value;
                    this.RaisePropertyChanged("UserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string _password {
            get {
                return this._passwordField;
            }
            set {
                if ((object.ReferenceEquals(this._passwordField, value) != true)) {
                    this._passwordField = value;
                    this.RaisePropertyChanged("_password");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class SessionInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UserIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserLoginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid guidField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UserId {
            get {
                return this.UserIdField;
            }
            set {
                if ((this.UserIdField.Equals(value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserLogin {
            get {
                return this.UserLoginField;
            }
            set {
                if ((object.ReferenceEquals(this.UserLoginField, value) != true)) {
                    this.UserLoginField = value;
                    this.RaisePropertyChanged("UserLogin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid guid {
            get {
                return this.guidField;
            }
            set {
                if ((this.guidField.Equals(value) != true)) {
                    this.guidField = value;
                    this.RaisePropertyChanged("guid");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Subscription", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class Subscription : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsShowSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubscriptionUsersInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UsersCountField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsShowSettings {
            get {
                return this.IsShowSettingsField;
            }
            set {
                if ((this.IsShowSettingsField.Equals(value) != true)) {
                    this.IsShowSettingsField = value;
                    this.RaisePropertyChanged("IsShowSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductNameField, value) != true)) {
                    this.ProductNameField = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubscriptionUsersInfo {
            get {
                return this.SubscriptionUsersInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.SubscriptionUsersInfoField, value) != true)) {
                    this.SubscriptionUsersInfoField = value;
                    this.RaisePropertyChanged("SubscriptionUsersInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UsersCount {
            get {
                return this.UsersCountField;
            }
            set {
                if ((this.UsersCountField.Equals(value) != true)) {
                    this.UsersCountField = value;
                    this.RaisePropertyChanged("UsersCount");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrialLicenseInfo", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class TrialLicenseInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DaysCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LicenseNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TrialTypeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysCount {
            get {
                return this.DaysCountField;
            }
            set {
                if ((this.DaysCountField.Equals(value) != true)) {
                    this.DaysCountField = value;
                    this.RaisePropertyChanged("DaysCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LicenseName {
            get {
                return this.LicenseNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LicenseNameField, value) != true)) {
                    this.LicenseNameField = value;
                    this.RaisePropertyChanged("LicenseName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrialType {
            get {
                return this.TrialTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.TrialTypeField, value) != true)) {
                    this.TrialTypeField = value;
                    this.RaisePropertyChanged("TrialType");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="User", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class User : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsTrialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastLoginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LoginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserProfileStrField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTrial {
            get {
                return this.IsTrialField;
            }
            set {
                if ((this.IsTrialField.Equals(value) != true)) {
                    this.IsTrialField = value;
                    this.RaisePropertyChanged("IsTrial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Info {
            get {
                return this.InfoField;
            }
            set {
                if ((object.ReferenceEquals(this.InfoField, value) != true)) {
                    this.InfoField = value;
                    this.RaisePropertyChanged("Info");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LastLogin {
            get {
                return this.LastLoginField;
            }
            set {
                if ((object.ReferenceEquals(this.LastLoginField, value) != true)) {
                    this.LastLoginField = value;
                    this.RaisePropertyChanged("LastLogin");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Login {
            get {
                return this.LoginField;
            }
            set {
                if ((object.ReferenceEquals(this.LoginField, value) != true)) {
                    this.LoginField = value;
                    this.RaisePropertyChanged("Login");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserProfileStr {
            get {
                return this.UserProfileStrField;
            }
            set {
                if ((object.ReferenceEquals(this.UserProfileStrField, value) != true)) {
                    this.UserProfileStrField = value;
                    this.RaisePropertyChanged("UserProfileStr");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.33440")]
    [System.Runtime.Serialization.DataContractAttribute(Name="UserProfile", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public partial class UserProfile : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JobPosField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SkypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UrlField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JobPos {
            get {
                return this.JobPosField;
            }
            set {
                if ((object.ReferenceEquals(this.JobPosField, value) != true)) {
                    this.JobPosField = value;
                    this.RaisePropertyChanged("JobPos");
                }
            }
        }
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Skype {
            get {
                return this.SkypeField;
            }
            set {
                if ((object.ReferenceEquals(this.SkypeField, value) != true)) {
                    this.SkypeField = value;
                    this.RaisePropertyChanged("Skype");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RegistrationServiceChannel : Belrelio.SaaS.Xaml.UserServices.RegistrationService, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RegistrationServiceClient : System.ServiceModel.ClientBase<Belrelio.SaaS.Xaml.UserServices.RegistrationService>, Belrelio.SaaS.Xaml.UserServices.RegistrationService {
        private BeginOperationDelegate onBeginRegisterStoreProductDelegate;

        private EndOperationDelegate onEndRegisterStoreProductDelegate;

        private System.Threading.SendOrPostCallback onRegisterStoreProductCompletedDelegate;

        private BeginOperationDelegate onBeginActivatePurchaseDelegate;

        private EndOperationDelegate onEndActivatePurchaseDelegate;

        private System.Threading.SendOrPostCallback onActivatePurchaseCompletedDelegate;

        private BeginOperationDelegate onBeginRegisterCouponeDelegate;

        private EndOperationDelegate onEndRegisterCouponeDelegate;

        private System.Threading.SendOrPostCallback onRegisterCouponeCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSubscriptionsDelegate;
        
        private EndOperationDelegate onEndGetSubscriptionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubscriptionsCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSubscriptionUsersDelegate;
        
        private EndOperationDelegate onEndGetSubscriptionUsersDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubscriptionUsersCompletedDelegate;
        
        private BeginOperationDelegate onBeginIncluleUserToSubscriptionDelegate;
        
        private EndOperationDelegate onEndIncluleUserToSubscriptionDelegate;
        
        private System.Threading.SendOrPostCallback onIncluleUserToSubscriptionCompletedDelegate;
        
        private BeginOperationDelegate onBeginExcludeUserFromSubscriptionDelegate;
        
        private EndOperationDelegate onEndExcludeUserFromSubscriptionDelegate;
        
        private System.Threading.SendOrPostCallback onExcludeUserFromSubscriptionCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCurrentSessionWithComputerIdDelegate;
        
        private EndOperationDelegate onEndGetCurrentSessionWithComputerIdDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentSessionWithComputerIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetCurrentSessionDelegate;
        
        private EndOperationDelegate onEndGetCurrentSessionDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentSessionCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestoreSessionWithComputerIdDelegate;
        
        private EndOperationDelegate onEndRestoreSessionWithComputerIdDelegate;
        
        private System.Threading.SendOrPostCallback onRestoreSessionWithComputerIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginRestoreSessionDelegate;
        
        private EndOperationDelegate onEndRestoreSessionDelegate;
        
        private System.Threading.SendOrPostCallback onRestoreSessionCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoginWithGoogleDelegate;
        
        private EndOperationDelegate onEndLoginWithGoogleDelegate;
        
        private System.Threading.SendOrPostCallback onLoginWithGoogleCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoginWithLiveDelegate;
        
        private EndOperationDelegate onEndLoginWithLiveDelegate;
        
        private System.Threading.SendOrPostCallback onLoginWithLiveCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoginWithAppleDelegate;
        
        private EndOperationDelegate onEndLoginWithAppleDelegate;
        
        private System.Threading.SendOrPostCallback onLoginWithAppleCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoginDelegate;
        
        private EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;

        private BeginOperationDelegate onBeginLoginWithComputerIdDelegate;

        private EndOperationDelegate onEndLoginWithComputerIdDelegate;

        private System.Threading.SendOrPostCallback onLoginWithComputerIdCompletedDelegate;
        
        private BeginOperationDelegate onBeginLogoutDelegate;
        
        private EndOperationDelegate onEndLogoutDelegate;
        
        private System.Threading.SendOrPostCallback onLogoutCompletedDelegate;
        
        private BeginOperationDelegate onBeginRegisterDelegate;
        
        private EndOperationDelegate onEndRegisterDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterCompletedDelegate;

        private BeginOperationDelegate onBeginChangePasswordDelegate;

        private EndOperationDelegate onEndChangePasswordDelegate;

        private System.Threading.SendOrPostCallback onChangePasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginRecoverPasswordDelegate;
        
        private EndOperationDelegate onEndRecoverPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onRecoverPasswordCompletedDelegate;
        
        private BeginOperationDelegate onBeginSendEmailToSupportDelegate;
        
        private EndOperationDelegate onEndSendEmailToSupportDelegate;
        
        private System.Threading.SendOrPostCallback onSendEmailToSupportCompletedDelegate;
        
        private BeginOperationDelegate onBeginChangeEmailDelegate;
        
        private EndOperationDelegate onEndChangeEmailDelegate;
        
        private System.Threading.SendOrPostCallback onChangeEmailCompletedDelegate;
        
        private BeginOperationDelegate onBeginChangeUserProfileDelegate;
        
        private EndOperationDelegate onEndChangeUserProfileDelegate;
        
        private System.Threading.SendOrPostCallback onChangeUserProfileCompletedDelegate;
        
        private BeginOperationDelegate onBeginWriteLogDelegate;
        
        private EndOperationDelegate onEndWriteLogDelegate;
        
        private System.Threading.SendOrPostCallback onWriteLogCompletedDelegate;
        
        private BeginOperationDelegate onBeginOpenDelegate;
        
        private EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private BeginOperationDelegate onBeginCloseDelegate;
        
        private EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public RegistrationServiceClient() {

        }
        
        public RegistrationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an " +
                            "HttpCookieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterStoreProductCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ActivatePurchaseCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RegisterCouponeCompleted;
        
        public event System.EventHandler<GetSubscriptionsCompletedEventArgs> GetSubscriptionsCompleted;
        
        public event System.EventHandler<GetSubscriptionUsersCompletedEventArgs> GetSubscriptionUsersCompleted;
        
        public event System.EventHandler<IncluleUserToSubscriptionCompletedEventArgs> IncluleUserToSubscriptionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ExcludeUserFromSubscriptionCompleted;
        
        public event System.EventHandler<GetCurrentSessionWithComputerIdCompletedEventArgs> GetCurrentSessionWithComputerIdCompleted;
        
        public event System.EventHandler<GetCurrentSessionCompletedEventArgs> GetCurrentSessionCompleted;
        
        public event System.EventHandler<RestoreSessionWithComputerIdCompletedEventArgs> RestoreSessionWithComputerIdCompleted;
        
        public event System.EventHandler<RestoreSessionCompletedEventArgs> RestoreSessionCompleted;
        
        public event System.EventHandler<LoginWithGoogleCompletedEventArgs> LoginWithGoogleCompleted;
        
        public event System.EventHandler<LoginWithLiveCompletedEventArgs> LoginWithLiveCompleted;
        
        public event System.EventHandler<LoginWithAppleCompletedEventArgs> LoginWithAppleCompleted;
        
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;

        public event System.EventHandler<LoginWithComputerIdCompletedEventArgs> LoginWithComputerIdCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutCompleted;
        
        public event System.EventHandler<RegisterCompletedEventArgs> RegisterCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangePasswordCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RecoverPasswordCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendEmailToSupportCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangeEmailCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ChangeUserProfileCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> WriteLogCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRegisterStoreProduct(string productName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterStoreProduct(productName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRegisterStoreProduct(System.IAsyncResult result) {
            base.Channel.EndRegisterStoreProduct(result);
        }
        
        private System.IAsyncResult OnBeginRegisterStoreProduct(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRegisterStoreProduct(productName, callback, asyncState);
        }
        
        private object[] OnEndRegisterStoreProduct(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRegisterStoreProduct(result);
            return null;
        }
        
        private void OnRegisterStoreProductCompleted(object state) {
            if ((this.RegisterStoreProductCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterStoreProductCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterStoreProductAsync(string productName) {
            this.RegisterStoreProductAsync(productName, null);
        }
        
        public void RegisterStoreProductAsync(string productName, object userState) {
            if ((this.onBeginRegisterStoreProductDelegate == null)) {
                this.onBeginRegisterStoreProductDelegate = new BeginOperationDelegate(this.OnBeginRegisterStoreProduct);
            }
            if ((this.onEndRegisterStoreProductDelegate == null)) {
                this.onEndRegisterStoreProductDelegate = new EndOperationDelegate(this.OnEndRegisterStoreProduct);
            }
            if ((this.onRegisterStoreProductCompletedDelegate == null)) {
                this.onRegisterStoreProductCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterStoreProductCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterStoreProductDelegate, new object[] {
                        productName}, this.onEndRegisterStoreProductDelegate, this.onRegisterStoreProductCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginActivatePurchase(string platform, string productName, string transactionId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginActivatePurchase(platform, productName, transactionId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndActivatePurchase(System.IAsyncResult result) {
            base.Channel.EndActivatePurchase(result);
        }
        
        private System.IAsyncResult OnBeginActivatePurchase(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string platform = ((string)(inValues[0]));
            string productName = ((string)(inValues[1]));
            string transactionId = ((string)(inValues[2]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginActivatePurchase(platform, productName, transactionId, callback, asyncState);
        }
        
        private object[] OnEndActivatePurchase(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndActivatePurchase(result);
            return null;
        }
        
        private void OnActivatePurchaseCompleted(object state) {
            if ((this.ActivatePurchaseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ActivatePurchaseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ActivatePurchaseAsync(string platform, string productName, string transactionId) {
            this.ActivatePurchaseAsync(platform, productName, transactionId, null);
        }
        
        public void ActivatePurchaseAsync(string platform, string productName, string transactionId, object userState) {
            if ((this.onBeginActivatePurchaseDelegate == null)) {
                this.onBeginActivatePurchaseDelegate = new BeginOperationDelegate(this.OnBeginActivatePurchase);
            }
            if ((this.onEndActivatePurchaseDelegate == null)) {
                this.onEndActivatePurchaseDelegate = new EndOperationDelegate(this.OnEndActivatePurchase);
            }
            if ((this.onActivatePurchaseCompletedDelegate == null)) {
                this.onActivatePurchaseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnActivatePurchaseCompleted);
            }
            base.InvokeAsync(this.onBeginActivatePurchaseDelegate, new object[] {
                        platform,
                        productName,
                        transactionId}, this.onEndActivatePurchaseDelegate, this.onActivatePurchaseCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRegisterCoupone(string productName, string couponeCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterCoupone(productName, couponeCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRegisterCoupone(System.IAsyncResult result) {
            base.Channel.EndRegisterCoupone(result);
        }
        
        private System.IAsyncResult OnBeginRegisterCoupone(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            string couponeCode = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRegisterCoupone(productName, couponeCode, callback, asyncState);
        }
        
        private object[] OnEndRegisterCoupone(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRegisterCoupone(result);
            return null;
        }
        
        private void OnRegisterCouponeCompleted(object state) {
            if ((this.RegisterCouponeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterCouponeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterCouponeAsync(string productName, string couponeCode) {
            this.RegisterCouponeAsync(productName, couponeCode, null);
        }
        
        public void RegisterCouponeAsync(string productName, string couponeCode, object userState) {
            if ((this.onBeginRegisterCouponeDelegate == null)) {
                this.onBeginRegisterCouponeDelegate = new BeginOperationDelegate(this.OnBeginRegisterCoupone);
            }
            if ((this.onEndRegisterCouponeDelegate == null)) {
                this.onEndRegisterCouponeDelegate = new EndOperationDelegate(this.OnEndRegisterCoupone);
            }
            if ((this.onRegisterCouponeCompletedDelegate == null)) {
                this.onRegisterCouponeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterCouponeCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterCouponeDelegate, new object[] {
                        productName,
                        couponeCode}, this.onEndRegisterCouponeDelegate, this.onRegisterCouponeCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginGetSubscriptions(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscriptions(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Subscription[] Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndGetSubscriptions(System.IAsyncResult result) {
            return base.Channel.EndGetSubscriptions(result);
        }
        
        private System.IAsyncResult OnBeginGetSubscriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginGetSubscriptions(callback, asyncState);
        }
        
        private object[] OnEndGetSubscriptions(System.IAsyncResult result) {
            Subscription[] retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndGetSubscriptions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSubscriptionsCompleted(object state) {
            if ((this.GetSubscriptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscriptionsCompleted(this, new GetSubscriptionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSubscriptionsAsync() {
            this.GetSubscriptionsAsync(null);
        }
        
        public void GetSubscriptionsAsync(object userState) {
            if ((this.onBeginGetSubscriptionsDelegate == null)) {
                this.onBeginGetSubscriptionsDelegate = new BeginOperationDelegate(this.OnBeginGetSubscriptions);
            }
            if ((this.onEndGetSubscriptionsDelegate == null)) {
                this.onEndGetSubscriptionsDelegate = new EndOperationDelegate(this.OnEndGetSubscriptions);
            }
            if ((this.onGetSubscriptionsCompletedDelegate == null)) {
                this.onGetSubscriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubscriptionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubscriptionsDelegate, null, this.onEndGetSubscriptionsDelegate, this.onGetSubscriptionsCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginGetSubscriptionUsers(string productName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscriptionUsers(productName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User[] Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndGetSubscriptionUsers(System.IAsyncResult result) {
            return base.Channel.EndGetSubscriptionUsers(result);
        }
        
        private System.IAsyncResult OnBeginGetSubscriptionUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginGetSubscriptionUsers(productName, callback, asyncState);
        }
        
        private object[] OnEndGetSubscriptionUsers(System.IAsyncResult result) {
            User[] retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndGetSubscriptionUsers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSubscriptionUsersCompleted(object state) {
            if ((this.GetSubscriptionUsersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscriptionUsersCompleted(this, new GetSubscriptionUsersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSubscriptionUsersAsync(string productName) {
            this.GetSubscriptionUsersAsync(productName, null);
        }
        
        public void GetSubscriptionUsersAsync(string productName, object userState) {
            if ((this.onBeginGetSubscriptionUsersDelegate == null)) {
                this.onBeginGetSubscriptionUsersDelegate = new BeginOperationDelegate(this.OnBeginGetSubscriptionUsers);
            }
            if ((this.onEndGetSubscriptionUsersDelegate == null)) {
                this.onEndGetSubscriptionUsersDelegate = new EndOperationDelegate(this.OnEndGetSubscriptionUsers);
            }
            if ((this.onGetSubscriptionUsersCompletedDelegate == null)) {
                this.onGetSubscriptionUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubscriptionUsersCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubscriptionUsersDelegate, new object[] {
                        productName}, this.onEndGetSubscriptionUsersDelegate, this.onGetSubscriptionUsersCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginIncluleUserToSubscription(string productName, string userLogin, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIncluleUserToSubscription(productName, userLogin, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndIncluleUserToSubscription(System.IAsyncResult result) {
            return base.Channel.EndIncluleUserToSubscription(result);
        }
        
        private System.IAsyncResult OnBeginIncluleUserToSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            string userLogin = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginIncluleUserToSubscription(productName, userLogin, callback, asyncState);
        }
        
        private object[] OnEndIncluleUserToSubscription(System.IAsyncResult result) {
            User retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndIncluleUserToSubscription(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIncluleUserToSubscriptionCompleted(object state) {
            if ((this.IncluleUserToSubscriptionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IncluleUserToSubscriptionCompleted(this, new IncluleUserToSubscriptionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IncluleUserToSubscriptionAsync(string productName, string userLogin) {
            this.IncluleUserToSubscriptionAsync(productName, userLogin, null);
        }
        
        public void IncluleUserToSubscriptionAsync(string productName, string userLogin, object userState) {
            if ((this.onBeginIncluleUserToSubscriptionDelegate == null)) {
                this.onBeginIncluleUserToSubscriptionDelegate = new BeginOperationDelegate(this.OnBeginIncluleUserToSubscription);
            }
            if ((this.onEndIncluleUserToSubscriptionDelegate == null)) {
                this.onEndIncluleUserToSubscriptionDelegate = new EndOperationDelegate(this.OnEndIncluleUserToSubscription);
            }
            if ((this.onIncluleUserToSubscriptionCompletedDelegate == null)) {
                this.onIncluleUserToSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIncluleUserToSubscriptionCompleted);
            }
            base.InvokeAsync(this.onBeginIncluleUserToSubscriptionDelegate, new object[] {
                        productName,
                        userLogin}, this.onEndIncluleUserToSubscriptionDelegate, this.onIncluleUserToSubscriptionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginExcludeUserFromSubscription(string productName, int userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginExcludeUserFromSubscription(productName, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndExcludeUserFromSubscription(System.IAsyncResult result) {
            base.Channel.EndExcludeUserFromSubscription(result);
        }
        
        private System.IAsyncResult OnBeginExcludeUserFromSubscription(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string productName = ((string)(inValues[0]));
            int userId = ((int)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginExcludeUserFromSubscription(productName, userId, callback, asyncState);
        }
        
        private object[] OnEndExcludeUserFromSubscription(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndExcludeUserFromSubscription(result);
            return null;
        }
        
        private void OnExcludeUserFromSubscriptionCompleted(object state) {
            if ((this.ExcludeUserFromSubscriptionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ExcludeUserFromSubscriptionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ExcludeUserFromSubscriptionAsync(string productName, int userId) {
            this.ExcludeUserFromSubscriptionAsync(productName, userId, null);
        }
        
        public void ExcludeUserFromSubscriptionAsync(string productName, int userId, object userState) {
            if ((this.onBeginExcludeUserFromSubscriptionDelegate == null)) {
                this.onBeginExcludeUserFromSubscriptionDelegate = new BeginOperationDelegate(this.OnBeginExcludeUserFromSubscription);
            }
            if ((this.onEndExcludeUserFromSubscriptionDelegate == null)) {
                this.onEndExcludeUserFromSubscriptionDelegate = new EndOperationDelegate(this.OnEndExcludeUserFromSubscription);
            }
            if ((this.onExcludeUserFromSubscriptionCompletedDelegate == null)) {
                this.onExcludeUserFromSubscriptionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnExcludeUserFromSubscriptionCompleted);
            }
            base.InvokeAsync(this.onBeginExcludeUserFromSubscriptionDelegate, new object[] {
                        productName,
                        userId}, this.onEndExcludeUserFromSubscriptionDelegate, this.onExcludeUserFromSubscriptionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginGetCurrentSessionWithComputerId(string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentSessionWithComputerId(computerId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SessionInfo Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentSessionWithComputerId(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentSessionWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string computerId = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginGetCurrentSessionWithComputerId(computerId, callback, asyncState);
        }
        
        private object[] OnEndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
            SessionInfo retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndGetCurrentSessionWithComputerId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentSessionWithComputerIdCompleted(object state) {
            if ((this.GetCurrentSessionWithComputerIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentSessionWithComputerIdCompleted(this, new GetCurrentSessionWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentSessionWithComputerIdAsync(string computerId) {
            this.GetCurrentSessionWithComputerIdAsync(computerId, null);
        }
        
        public void GetCurrentSessionWithComputerIdAsync(string computerId, object userState) {
            if ((this.onBeginGetCurrentSessionWithComputerIdDelegate == null)) {
                this.onBeginGetCurrentSessionWithComputerIdDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentSessionWithComputerId);
            }
            if ((this.onEndGetCurrentSessionWithComputerIdDelegate == null)) {
                this.onEndGetCurrentSessionWithComputerIdDelegate = new EndOperationDelegate(this.OnEndGetCurrentSessionWithComputerId);
            }
            if ((this.onGetCurrentSessionWithComputerIdCompletedDelegate == null)) {
                this.onGetCurrentSessionWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentSessionWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentSessionWithComputerIdDelegate, new object[] {
                        computerId}, this.onEndGetCurrentSessionWithComputerIdDelegate, this.onGetCurrentSessionWithComputerIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginGetCurrentSession(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentSession(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SessionInfo Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndGetCurrentSession(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentSession(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginGetCurrentSession(callback, asyncState);
        }
        
        private object[] OnEndGetCurrentSession(System.IAsyncResult result) {
            SessionInfo retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndGetCurrentSession(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentSessionCompleted(object state) {
            if ((this.GetCurrentSessionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentSessionCompleted(this, new GetCurrentSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentSessionAsync() {
            this.GetCurrentSessionAsync(null);
        }
        
        public void GetCurrentSessionAsync(object userState) {
            if ((this.onBeginGetCurrentSessionDelegate == null)) {
                this.onBeginGetCurrentSessionDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentSession);
            }
            if ((this.onEndGetCurrentSessionDelegate == null)) {
                this.onEndGetCurrentSessionDelegate = new EndOperationDelegate(this.OnEndGetCurrentSession);
            }
            if ((this.onGetCurrentSessionCompletedDelegate == null)) {
                this.onGetCurrentSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentSessionCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentSessionDelegate, null, this.onEndGetCurrentSessionDelegate, this.onGetCurrentSessionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreSessionWithComputerId(sessionId, userId, computerId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SessionInfo Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRestoreSessionWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndRestoreSessionWithComputerId(result);
        }
        
        private System.IAsyncResult OnBeginRestoreSessionWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid sessionId = ((System.Guid)(inValues[0]));
            int userId = ((int)(inValues[1]));
            string computerId = ((string)(inValues[2]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRestoreSessionWithComputerId(sessionId, userId, computerId, callback, asyncState);
        }
        
        private object[] OnEndRestoreSessionWithComputerId(System.IAsyncResult result) {
            SessionInfo retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRestoreSessionWithComputerId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRestoreSessionWithComputerIdCompleted(object state) {
            if ((this.RestoreSessionWithComputerIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSessionWithComputerIdCompleted(this, new RestoreSessionWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId) {
            this.RestoreSessionWithComputerIdAsync(sessionId, userId, computerId, null);
        }
        
        public void RestoreSessionWithComputerIdAsync(System.Guid sessionId, int userId, string computerId, object userState) {
            if ((this.onBeginRestoreSessionWithComputerIdDelegate == null)) {
                this.onBeginRestoreSessionWithComputerIdDelegate = new BeginOperationDelegate(this.OnBeginRestoreSessionWithComputerId);
            }
            if ((this.onEndRestoreSessionWithComputerIdDelegate == null)) {
                this.onEndRestoreSessionWithComputerIdDelegate = new EndOperationDelegate(this.OnEndRestoreSessionWithComputerId);
            }
            if ((this.onRestoreSessionWithComputerIdCompletedDelegate == null)) {
                this.onRestoreSessionWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSessionWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreSessionWithComputerIdDelegate, new object[] {
                        sessionId,
                        userId,
                        computerId}, this.onEndRestoreSessionWithComputerIdDelegate, this.onRestoreSessionWithComputerIdCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRestoreSession(System.Guid sessionId, int userId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRestoreSession(sessionId, userId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SessionInfo Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRestoreSession(System.IAsyncResult result) {
            return base.Channel.EndRestoreSession(result);
        }
        
        private System.IAsyncResult OnBeginRestoreSession(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid sessionId = ((System.Guid)(inValues[0]));
            int userId = ((int)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRestoreSession(sessionId, userId, callback, asyncState);
        }
        
        private object[] OnEndRestoreSession(System.IAsyncResult result) {
            SessionInfo retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRestoreSession(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRestoreSessionCompleted(object state) {
            if ((this.RestoreSessionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RestoreSessionCompleted(this, new RestoreSessionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RestoreSessionAsync(System.Guid sessionId, int userId) {
            this.RestoreSessionAsync(sessionId, userId, null);
        }
        
        public void RestoreSessionAsync(System.Guid sessionId, int userId, object userState) {
            if ((this.onBeginRestoreSessionDelegate == null)) {
                this.onBeginRestoreSessionDelegate = new BeginOperationDelegate(this.OnBeginRestoreSession);
            }
            if ((this.onEndRestoreSessionDelegate == null)) {
                this.onEndRestoreSessionDelegate = new EndOperationDelegate(this.OnEndRestoreSession);
            }
            if ((this.onRestoreSessionCompletedDelegate == null)) {
                this.onRestoreSessionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRestoreSessionCompleted);
            }
            base.InvokeAsync(this.onBeginRestoreSessionDelegate, new object[] {
                        sessionId,
                        userId}, this.onEndRestoreSessionDelegate, this.onRestoreSessionCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLoginWithGoogle(string authCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithGoogle(authCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExternalLoginResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLoginWithGoogle(System.IAsyncResult result) {
            return base.Channel.EndLoginWithGoogle(result);
        }
        
        private System.IAsyncResult OnBeginLoginWithGoogle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string authCode = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLoginWithGoogle(authCode, callback, asyncState);
        }
        
        private object[] OnEndLoginWithGoogle(System.IAsyncResult result) {
            ExternalLoginResult retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLoginWithGoogle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginWithGoogleCompleted(object state) {
            if ((this.LoginWithGoogleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithGoogleCompleted(this, new LoginWithGoogleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginWithGoogleAsync(string authCode) {
            this.LoginWithGoogleAsync(authCode, null);
        }
        
        public void LoginWithGoogleAsync(string authCode, object userState) {
            if ((this.onBeginLoginWithGoogleDelegate == null)) {
                this.onBeginLoginWithGoogleDelegate = new BeginOperationDelegate(this.OnBeginLoginWithGoogle);
            }
            if ((this.onEndLoginWithGoogleDelegate == null)) {
                this.onEndLoginWithGoogleDelegate = new EndOperationDelegate(this.OnEndLoginWithGoogle);
            }
            if ((this.onLoginWithGoogleCompletedDelegate == null)) {
                this.onLoginWithGoogleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithGoogleCompleted);
            }
            base.InvokeAsync(this.onBeginLoginWithGoogleDelegate, new object[] {
                        authCode}, this.onEndLoginWithGoogleDelegate, this.onLoginWithGoogleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLoginWithLive(string authCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithLive(authCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExternalLoginResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLoginWithLive(System.IAsyncResult result) {
            return base.Channel.EndLoginWithLive(result);
        }
        
        private System.IAsyncResult OnBeginLoginWithLive(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string authCode = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLoginWithLive(authCode, callback, asyncState);
        }
        
        private object[] OnEndLoginWithLive(System.IAsyncResult result) {
            ExternalLoginResult retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLoginWithLive(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginWithLiveCompleted(object state) {
            if ((this.LoginWithLiveCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithLiveCompleted(this, new LoginWithLiveCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginWithLiveAsync(string authCode) {
            this.LoginWithLiveAsync(authCode, null);
        }
        
        public void LoginWithLiveAsync(string authCode, object userState) {
            if ((this.onBeginLoginWithLiveDelegate == null)) {
                this.onBeginLoginWithLiveDelegate = new BeginOperationDelegate(this.OnBeginLoginWithLive);
            }
            if ((this.onEndLoginWithLiveDelegate == null)) {
                this.onEndLoginWithLiveDelegate = new EndOperationDelegate(this.OnEndLoginWithLive);
            }
            if ((this.onLoginWithLiveCompletedDelegate == null)) {
                this.onLoginWithLiveCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithLiveCompleted);
            }
            base.InvokeAsync(this.onBeginLoginWithLiveDelegate, new object[] {
                        authCode}, this.onEndLoginWithLiveDelegate, this.onLoginWithLiveCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLoginWithApple(string authCode, string userName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithApple(authCode, userName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ExternalLoginResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLoginWithApple(System.IAsyncResult result) {
            return base.Channel.EndLoginWithApple(result);
        }
        
        private System.IAsyncResult OnBeginLoginWithApple(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string authCode = ((string)(inValues[0]));
            string userName = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLoginWithApple(authCode, userName, callback, asyncState);
        }
        
        private object[] OnEndLoginWithApple(System.IAsyncResult result) {
            ExternalLoginResult retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLoginWithApple(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginWithAppleCompleted(object state) {
            if ((this.LoginWithAppleCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithAppleCompleted(this, new LoginWithAppleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginWithAppleAsync(string authCode, string userName) {
            this.LoginWithAppleAsync(authCode, userName, null);
        }
        
        public void LoginWithAppleAsync(string authCode, string userName, object userState) {
            if ((this.onBeginLoginWithAppleDelegate == null)) {
                this.onBeginLoginWithAppleDelegate = new BeginOperationDelegate(this.OnBeginLoginWithApple);
            }
            if ((this.onEndLoginWithAppleDelegate == null)) {
                this.onEndLoginWithAppleDelegate = new EndOperationDelegate(this.OnEndLoginWithApple);
            }
            if ((this.onLoginWithAppleCompletedDelegate == null)) {
                this.onLoginWithAppleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithAppleCompleted);
            }
            base.InvokeAsync(this.onBeginLoginWithAppleDelegate, new object[] {
                        authCode,
                        userName}, this.onEndLoginWithAppleDelegate, this.onLoginWithAppleCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLogin(string email, string password, bool rememberMe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(email, password, rememberMe, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            bool rememberMe = ((bool)(inValues[2]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLogin(email, password, rememberMe, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            User retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginAsync(string email, string password, bool rememberMe) {
            this.LoginAsync(email, password, rememberMe, null);
        }
        
        public void LoginAsync(string email, string password, bool rememberMe, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        email,
                        password,
                        rememberMe}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLoginWithComputerId(string email, string password, string computerId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLoginWithComputerId(email, password, computerId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLoginWithComputerId(System.IAsyncResult result) {
            return base.Channel.EndLoginWithComputerId(result);
        }
        
        private System.IAsyncResult OnBeginLoginWithComputerId(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerId = ((string)(inValues[2]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLoginWithComputerId(email, password, computerId, callback, asyncState);
        }
        
        private object[] OnEndLoginWithComputerId(System.IAsyncResult result) {
            User retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLoginWithComputerId(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginWithComputerIdCompleted(object state) {
            if ((this.LoginWithComputerIdCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoginWithComputerIdCompleted(this, new LoginWithComputerIdCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoginWithComputerIdAsync(string email, string password, string computerId) {
            this.LoginWithComputerIdAsync(email, password, computerId, null);
        }
        
        public void LoginWithComputerIdAsync(string email, string password, string computerId, object userState) {
            if ((this.onBeginLoginWithComputerIdDelegate == null)) {
                this.onBeginLoginWithComputerIdDelegate = new BeginOperationDelegate(this.OnBeginLoginWithComputerId);
            }
            if ((this.onEndLoginWithComputerIdDelegate == null)) {
                this.onEndLoginWithComputerIdDelegate = new EndOperationDelegate(this.OnEndLoginWithComputerId);
            }
            if ((this.onLoginWithComputerIdCompletedDelegate == null)) {
                this.onLoginWithComputerIdCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginWithComputerIdCompleted);
            }
            base.InvokeAsync(this.onBeginLoginWithComputerIdDelegate, new object[] {
                        email,
                        password,
                        computerId}, this.onEndLoginWithComputerIdDelegate, this.onLoginWithComputerIdCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginLogout(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndLogout(System.IAsyncResult result) {
            base.Channel.EndLogout(result);
        }
        
        private System.IAsyncResult OnBeginLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginLogout(callback, asyncState);
        }
        
        private object[] OnEndLogout(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndLogout(result);
            return null;
        }
        
        private void OnLogoutCompleted(object state) {
            if ((this.LogoutCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogoutAsync() {
            this.LogoutAsync(null);
        }
        
        public void LogoutAsync(object userState) {
            if ((this.onBeginLogoutDelegate == null)) {
                this.onBeginLogoutDelegate = new BeginOperationDelegate(this.OnBeginLogout);
            }
            if ((this.onEndLogoutDelegate == null)) {
                this.onEndLogoutDelegate = new EndOperationDelegate(this.OnEndLogout);
            }
            if ((this.onLogoutCompletedDelegate == null)) {
                this.onLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutDelegate, null, this.onEndLogoutDelegate, this.onLogoutCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRegister(RegistrationInfo info, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegister(info, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        User Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRegister(System.IAsyncResult result) {
            return base.Channel.EndRegister(result);
        }
        
        private System.IAsyncResult OnBeginRegister(object[] inValues, System.AsyncCallback callback, object asyncState) {
            RegistrationInfo info = ((RegistrationInfo)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRegister(info, callback, asyncState);
        }
        
        private object[] OnEndRegister(System.IAsyncResult result) {
            User retVal = ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRegister(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterCompleted(object state) {
            if ((this.RegisterCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterCompleted(this, new RegisterCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterAsync(RegistrationInfo info) {
            this.RegisterAsync(info, null);
        }
        
        public void RegisterAsync(RegistrationInfo info, object userState) {
            if ((this.onBeginRegisterDelegate == null)) {
                this.onBeginRegisterDelegate = new BeginOperationDelegate(this.OnBeginRegister);
            }
            if ((this.onEndRegisterDelegate == null)) {
                this.onEndRegisterDelegate = new EndOperationDelegate(this.OnEndRegister);
            }
            if ((this.onRegisterCompletedDelegate == null)) {
                this.onRegisterCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterDelegate, new object[] {
                        info}, this.onEndRegisterDelegate, this.onRegisterCompletedDelegate, userState);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginChangePassword(string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(oldPassword, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndChangePassword(System.IAsyncResult result) {
            base.Channel.EndChangePassword(result);
        }
        
        private System.IAsyncResult OnBeginChangePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string oldPassword = ((string)(inValues[0]));
            string newPassword = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginChangePassword(oldPassword, newPassword, callback, asyncState);
        }
        
        private object[] OnEndChangePassword(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndChangePassword(result);
            return null;
        }
        
        private void OnChangePasswordCompleted(object state) {
            if ((this.ChangePasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangePasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangePasswordAsync(string oldPassword, string newPassword) {
            this.ChangePasswordAsync(oldPassword, newPassword, null);
        }
        
        public void ChangePasswordAsync(string oldPassword, string newPassword, object userState) {
            if ((this.onBeginChangePasswordDelegate == null)) {
                this.onBeginChangePasswordDelegate = new BeginOperationDelegate(this.OnBeginChangePassword);
            }
            if ((this.onEndChangePasswordDelegate == null)) {
                this.onEndChangePasswordDelegate = new EndOperationDelegate(this.OnEndChangePassword);
            }
            if ((this.onChangePasswordCompletedDelegate == null)) {
                this.onChangePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangePasswordDelegate, new object[] {
                        oldPassword,
                        newPassword}, this.onEndChangePasswordDelegate, this.onChangePasswordCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginRecoverPassword(string email, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecoverPassword(email, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndRecoverPassword(System.IAsyncResult result) {
            base.Channel.EndRecoverPassword(result);
        }
        
        private System.IAsyncResult OnBeginRecoverPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginRecoverPassword(email, callback, asyncState);
        }
        
        private object[] OnEndRecoverPassword(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndRecoverPassword(result);
            return null;
        }
        
        private void OnRecoverPasswordCompleted(object state) {
            if ((this.RecoverPasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RecoverPasswordCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RecoverPasswordAsync(string email) {
            this.RecoverPasswordAsync(email, null);
        }
        
        public void RecoverPasswordAsync(string email, object userState) {
            if ((this.onBeginRecoverPasswordDelegate == null)) {
                this.onBeginRecoverPasswordDelegate = new BeginOperationDelegate(this.OnBeginRecoverPassword);
            }
            if ((this.onEndRecoverPasswordDelegate == null)) {
                this.onEndRecoverPasswordDelegate = new EndOperationDelegate(this.OnEndRecoverPassword);
            }
            if ((this.onRecoverPasswordCompletedDelegate == null)) {
                this.onRecoverPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecoverPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginRecoverPasswordDelegate, new object[] {
                        email}, this.onEndRecoverPasswordDelegate, this.onRecoverPasswordCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginSendEmailToSupport(string userName, string email, string subject, string body, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendEmailToSupport(userName, email, subject, body, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndSendEmailToSupport(System.IAsyncResult result) {
            base.Channel.EndSendEmailToSupport(result);
        }
        
        private System.IAsyncResult OnBeginSendEmailToSupport(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userName = ((string)(inValues[0]));
            string email = ((string)(inValues[1]));
            string subject = ((string)(inValues[2]));
            string body = ((string)(inValues[3]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginSendEmailToSupport(userName, email, subject, body, callback, asyncState);
        }
        
        private object[] OnEndSendEmailToSupport(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndSendEmailToSupport(result);
            return null;
        }
        
        private void OnSendEmailToSupportCompleted(object state) {
            if ((this.SendEmailToSupportCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendEmailToSupportCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendEmailToSupportAsync(string userName, string email, string subject, string body) {
            this.SendEmailToSupportAsync(userName, email, subject, body, null);
        }
        
        public void SendEmailToSupportAsync(string userName, string email, string subject, string body, object userState) {
            if ((this.onBeginSendEmailToSupportDelegate == null)) {
                this.onBeginSendEmailToSupportDelegate = new BeginOperationDelegate(this.OnBeginSendEmailToSupport);
            }
            if ((this.onEndSendEmailToSupportDelegate == null)) {
                this.onEndSendEmailToSupportDelegate = new EndOperationDelegate(this.OnEndSendEmailToSupport);
            }
            if ((this.onSendEmailToSupportCompletedDelegate == null)) {
                this.onSendEmailToSupportCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendEmailToSupportCompleted);
            }
            base.InvokeAsync(this.onBeginSendEmailToSupportDelegate, new object[] {
                        userName,
                        email,
                        subject,
                        body}, this.onEndSendEmailToSupportDelegate, this.onSendEmailToSupportCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginChangeEmail(string password, string newEmail, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeEmail(password, newEmail, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndChangeEmail(System.IAsyncResult result) {
            base.Channel.EndChangeEmail(result);
        }
        
        private System.IAsyncResult OnBeginChangeEmail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string password = ((string)(inValues[0]));
            string newEmail = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginChangeEmail(password, newEmail, callback, asyncState);
        }
        
        private object[] OnEndChangeEmail(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndChangeEmail(result);
            return null;
        }
        
        private void OnChangeEmailCompleted(object state) {
            if ((this.ChangeEmailCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangeEmailCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeEmailAsync(string password, string newEmail) {
            this.ChangeEmailAsync(password, newEmail, null);
        }
        
        public void ChangeEmailAsync(string password, string newEmail, object userState) {
            if ((this.onBeginChangeEmailDelegate == null)) {
                this.onBeginChangeEmailDelegate = new BeginOperationDelegate(this.OnBeginChangeEmail);
            }
            if ((this.onEndChangeEmailDelegate == null)) {
                this.onEndChangeEmailDelegate = new EndOperationDelegate(this.OnEndChangeEmail);
            }
            if ((this.onChangeEmailCompletedDelegate == null)) {
                this.onChangeEmailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeEmailCompleted);
            }
            base.InvokeAsync(this.onBeginChangeEmailDelegate, new object[] {
                        password,
                        newEmail}, this.onEndChangeEmailDelegate, this.onChangeEmailCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginChangeUserProfile(UserProfile userProfile, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeUserProfile(userProfile, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndChangeUserProfile(System.IAsyncResult result) {
            base.Channel.EndChangeUserProfile(result);
        }
        
        private System.IAsyncResult OnBeginChangeUserProfile(object[] inValues, System.AsyncCallback callback, object asyncState) {
            UserProfile userProfile = ((UserProfile)(inValues[0]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginChangeUserProfile(userProfile, callback, asyncState);
        }
        
        private object[] OnEndChangeUserProfile(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndChangeUserProfile(result);
            return null;
        }
        
        private void OnChangeUserProfileCompleted(object state) {
            if ((this.ChangeUserProfileCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangeUserProfileCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeUserProfileAsync(UserProfile userProfile) {
            this.ChangeUserProfileAsync(userProfile, null);
        }
        
        public void ChangeUserProfileAsync(UserProfile userProfile, object userState) {
            if ((this.onBeginChangeUserProfileDelegate == null)) {
                this.onBeginChangeUserProfileDelegate = new BeginOperationDelegate(this.OnBeginChangeUserProfile);
            }
            if ((this.onEndChangeUserProfileDelegate == null)) {
                this.onEndChangeUserProfileDelegate = new EndOperationDelegate(this.OnEndChangeUserProfile);
            }
            if ((this.onChangeUserProfileCompletedDelegate == null)) {
                this.onChangeUserProfileCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeUserProfileCompleted);
            }
            base.InvokeAsync(this.onBeginChangeUserProfileDelegate, new object[] {
                        userProfile}, this.onEndChangeUserProfileDelegate, this.onChangeUserProfileCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult Belrelio.SaaS.Xaml.UserServices.RegistrationService.BeginWriteLog(string logName, string info, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginWriteLog(logName, info, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void Belrelio.SaaS.Xaml.UserServices.RegistrationService.EndWriteLog(System.IAsyncResult result) {
            base.Channel.EndWriteLog(result);
        }
        
        private System.IAsyncResult OnBeginWriteLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string logName = ((string)(inValues[0]));
            string info = ((string)(inValues[1]));
            return ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).BeginWriteLog(logName, info, callback, asyncState);
        }
        
        private object[] OnEndWriteLog(System.IAsyncResult result) {
            ((Belrelio.SaaS.Xaml.UserServices.RegistrationService)(this)).EndWriteLog(result);
            return null;
        }
        
        private void OnWriteLogCompleted(object state) {
            if ((this.WriteLogCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.WriteLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void WriteLogAsync(string logName, string info) {
            this.WriteLogAsync(logName, info, null);
        }
        
        public void WriteLogAsync(string logName, string info, object userState) {
            if ((this.onBeginWriteLogDelegate == null)) {
                this.onBeginWriteLogDelegate = new BeginOperationDelegate(this.OnBeginWriteLog);
            }
            if ((this.onEndWriteLogDelegate == null)) {
                this.onEndWriteLogDelegate = new EndOperationDelegate(this.OnEndWriteLog);
            }
            if ((this.onWriteLogCompletedDelegate == null)) {
                this.onWriteLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnWriteLogCompleted);
            }
            base.InvokeAsync(this.onBeginWriteLogDelegate, new object[] {
                        logName,
                        info}, this.onEndWriteLogDelegate, this.onWriteLogCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override RegistrationService CreateChannel() {
            return new RegistrationServiceClientChannel(this);
        }
        
        private class RegistrationServiceClientChannel : ChannelBase<Belrelio.SaaS.Xaml.UserServices.RegistrationService>, Belrelio.SaaS.Xaml.UserServices.RegistrationService {

            public RegistrationServiceClientChannel(System.ServiceModel.ClientBase<Belrelio.SaaS.Xaml.UserServices.RegistrationService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginRegisterStoreProduct(string productName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productName;
                System.IAsyncResult _result = base.BeginInvoke("RegisterStoreProduct", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRegisterStoreProduct(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterStoreProduct", _args, result);
            }

            public System.IAsyncResult BeginActivatePurchase(string platform, string productName, string transactionId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = platform;
                _args[1] = productName;
                _args[2] = transactionId;
                System.IAsyncResult _result = base.BeginInvoke("ActivatePurchase", _args, callback, asyncState);
                return _result;
            }
            
            public void EndActivatePurchase(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ActivatePurchase", _args, result);
            }

            public System.IAsyncResult BeginRegisterCoupone(string productName, string couponeCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = couponeCode;
                System.IAsyncResult _result = base.BeginInvoke("RegisterCoupone", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRegisterCoupone(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RegisterCoupone", _args, result);
            }
            
            public System.IAsyncResult BeginGetSubscriptions(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetSubscriptions", _args, callback, asyncState);
                return _result;
            }
            
            public Subscription[] EndGetSubscriptions(System.IAsyncResult result) {
                object[] _args = new object[0];
                Subscription[] _result = ((Subscription[])(base.EndInvoke("GetSubscriptions", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginGetSubscriptionUsers(string productName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = productName;
                System.IAsyncResult _result = base.BeginInvoke("GetSubscriptionUsers", _args, callback, asyncState);
                return _result;
            }
            
            public User[] EndGetSubscriptionUsers(System.IAsyncResult result) {
                object[] _args = new object[0];
                User[] _result = ((User[])(base.EndInvoke("GetSubscriptionUsers", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginIncluleUserToSubscription(string productName, string userLogin, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = userLogin;
                System.IAsyncResult _result = base.BeginInvoke("IncluleUserToSubscription", _args, callback, asyncState);
                return _result;
            }
            
            public User EndIncluleUserToSubscription(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("IncluleUserToSubscription", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginExcludeUserFromSubscription(string productName, int userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = productName;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("ExcludeUserFromSubscription", _args, callback, asyncState);
                return _result;
            }
            
            public void EndExcludeUserFromSubscription(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ExcludeUserFromSubscription", _args, result);
            }
            
            public System.IAsyncResult BeginGetCurrentSessionWithComputerId(string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentSessionWithComputerId", _args, callback, asyncState);
                return _result;
            }
            
            public SessionInfo EndGetCurrentSessionWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                SessionInfo _result = ((SessionInfo)(base.EndInvoke("GetCurrentSessionWithComputerId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetCurrentSession(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetCurrentSession", _args, callback, asyncState);
                return _result;
            }
            
            public SessionInfo EndGetCurrentSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                SessionInfo _result = ((SessionInfo)(base.EndInvoke("GetCurrentSession", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRestoreSessionWithComputerId(System.Guid sessionId, int userId, string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = sessionId;
                _args[1] = userId;
                _args[2] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("RestoreSessionWithComputerId", _args, callback, asyncState);
                return _result;
            }
            
            public SessionInfo EndRestoreSessionWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                SessionInfo _result = ((SessionInfo)(base.EndInvoke("RestoreSessionWithComputerId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRestoreSession(System.Guid sessionId, int userId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = sessionId;
                _args[1] = userId;
                System.IAsyncResult _result = base.BeginInvoke("RestoreSession", _args, callback, asyncState);
                return _result;
            }
            
            public SessionInfo EndRestoreSession(System.IAsyncResult result) {
                object[] _args = new object[0];
                SessionInfo _result = ((SessionInfo)(base.EndInvoke("RestoreSession", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoginWithGoogle(string authCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = authCode;
                System.IAsyncResult _result = base.BeginInvoke("LoginWithGoogle", _args, callback, asyncState);
                return _result;
            }
            
            public ExternalLoginResult EndLoginWithGoogle(System.IAsyncResult result) {
                object[] _args = new object[0];
                ExternalLoginResult _result = ((ExternalLoginResult)(base.EndInvoke("LoginWithGoogle", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoginWithLive(string authCode, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = authCode;
                System.IAsyncResult _result = base.BeginInvoke("LoginWithLive", _args, callback, asyncState);
                return _result;
            }
            
            public ExternalLoginResult EndLoginWithLive(System.IAsyncResult result) {
                object[] _args = new object[0];
                ExternalLoginResult _result = ((ExternalLoginResult)(base.EndInvoke("LoginWithLive", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLoginWithApple(string authCode, string userName, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = authCode;
                _args[1] = userName;
                System.IAsyncResult _result = base.BeginInvoke("LoginWithApple", _args, callback, asyncState);
                return _result;
            }
            
            public ExternalLoginResult EndLoginWithApple(System.IAsyncResult result) {
                object[] _args = new object[0];
                ExternalLoginResult _result = ((ExternalLoginResult)(base.EndInvoke("LoginWithApple", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLogin(string email, string password, bool rememberMe, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = email;
                _args[1] = password;
                _args[2] = rememberMe;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }
            
            public User EndLogin(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("Login", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginLoginWithComputerId(string email, string password, string computerId, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = email;
                _args[1] = password;
                _args[2] = computerId;
                System.IAsyncResult _result = base.BeginInvoke("LoginWithComputerId", _args, callback, asyncState);
                return _result;
            }
            
            public User EndLoginWithComputerId(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("LoginWithComputerId", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLogout(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("Logout", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogout(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Logout", _args, result);
            }
            
            public System.IAsyncResult BeginRegister(RegistrationInfo info, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = info;
                System.IAsyncResult _result = base.BeginInvoke("Register", _args, callback, asyncState);
                return _result;
            }
            
            public User EndRegister(System.IAsyncResult result) {
                object[] _args = new object[0];
                User _result = ((User)(base.EndInvoke("Register", _args, result)));
                return _result;
            }

            public System.IAsyncResult BeginChangePassword(string oldPassword, string newPassword, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = oldPassword;
                _args[1] = newPassword;
                System.IAsyncResult _result = base.BeginInvoke("ChangePassword", _args, callback, asyncState);
                return _result;
            }
            
            public void EndChangePassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangePassword", _args, result);
            }
            
            public System.IAsyncResult BeginRecoverPassword(string email, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = email;
                System.IAsyncResult _result = base.BeginInvoke("RecoverPassword", _args, callback, asyncState);
                return _result;
            }
            
            public void EndRecoverPassword(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("RecoverPassword", _args, result);
            }
            
            public System.IAsyncResult BeginSendEmailToSupport(string userName, string email, string subject, string body, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = userName;
                _args[1] = email;
                _args[2] = subject;
                _args[3] = body;
                System.IAsyncResult _result = base.BeginInvoke("SendEmailToSupport", _args, callback, asyncState);
                return _result;
            }
            
            public void EndSendEmailToSupport(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("SendEmailToSupport", _args, result);
            }
            
            public System.IAsyncResult BeginChangeEmail(string password, string newEmail, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = password;
                _args[1] = newEmail;
                System.IAsyncResult _result = base.BeginInvoke("ChangeEmail", _args, callback, asyncState);
                return _result;
            }
            
            public void EndChangeEmail(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangeEmail", _args, result);
            }
            
            public System.IAsyncResult BeginChangeUserProfile(UserProfile userProfile, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = userProfile;
                System.IAsyncResult _result = base.BeginInvoke("ChangeUserProfile", _args, callback, asyncState);
                return _result;
            }
            
            public void EndChangeUserProfile(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ChangeUserProfile", _args, result);
            }
            
            public System.IAsyncResult BeginWriteLog(string logName, string info, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = logName;
                _args[1] = info;
                System.IAsyncResult _result = base.BeginInvoke("WriteLog", _args, callback, asyncState);
                return _result;
            }
            
            public void EndWriteLog(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("WriteLog", _args, result);
            }
        }
    }
}
