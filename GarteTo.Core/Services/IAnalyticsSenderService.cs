/*
 * Defines analytics event names as string constants, and the service contract that sends events
 * with an optional named parameter, or sends exceptions.
 */
namespace GarteTo.Core.Services
{
    public static class AnalyticsEventNames
    {
        /// <summary>
        /// Each value equals its constant's name. Renaming an identifier alone leaves the sent
        /// string unchanged, while editing a value changes it.
        /// </summary>
        public const string PurchaseConsumed = "PurchaseConsumed";
        public const string PurchaseNotYetConsumed = "PurchaseNotYetConsumed";
        public const string ExceptionAtConsumePurchase = "ExceptionAtConsumePurchase";
        /// <summary>
        /// Offer events come in Trial and BuyNow pairs for sync, CSV import, PDF and Excel export,
        /// print, report and chart.
        /// </summary>
        public const string SyncOfferTrial = "SyncOfferTrial";
        public const string SyncOfferBuyNow = "SyncOfferBuyNow";
        public const string CSVImportOfferTrial = "CSVImportOfferTrial";
        public const string CSVImportOfferBuyNow = "CSVImportOfferBuyNow";
        public const string PDFExportOfferTrial = "PDFExportOfferTrial";
        public const string PDFExportOfferBuyNow = "PDFExportOfferBuyNow";
        public const string ExcelExportOfferTrial = "ExcelExportOfferTrial";
        public const string ExcelExportOfferBuyNow = "ExcelExportOfferBuyNow";
        public const string PrintOfferTrial = "PrintOfferTrial";
        public const string PrintOfferBuyNow = "PrintOfferBuyNow";
        public const string ReportOfferTrial = "ReportOfferTrial";
        public const string ReportOfferBuyNow = "ReportOfferBuyNow";
        public const string ChartOfferTrial = "ChartOfferTrial";
        public const string ChartOfferBuyNow = "ChartOfferBuyNow";

        public const string TrialActivated = "TrialActivated";

        public const string BuyNow = "BuyNow";
        /// <summary>
        /// Trial sign-in prompts, one per provider, plus the registration prompt.
        /// </summary>
        public const string TrialShowGoogleLogin = "TrialShowGoogleLogin";
        public const string TrialShowMicrosoftLogin = "TrialShowMicrosoftLogin";
        public const string TrialShowAppleLogin = "TrialShowAppleLogin";
        public const string TrialShowRegister = "TrialShowRegister";

        public const string SignInDialogShown = "SignInDialogShown";
        /// <summary>
        /// Sign-in choices, one per provider plus login and password.
        /// </summary>
        public const string SignInApple = "SignInApple"; 
        public const string SignInGoogle = "SignInGoogle"; 
        public const string SignInMicrosoft = "SignInMicrosoft"; 
        public const string SignInLoginPassword = "SignInLoginPassword"; 

        public const string RegistrationDialogShown = "RegistrationDialogShown";
        public const string ShowInAppBuySystemDialog = "ShowInAppBuySystemDialog";

        public const string RateUs = "RateUs";

        public const string StartCSVImport = "StartCSVImport";

        /// <summary>
        /// Feature actions: the designer, sync, form settings, and adding a table, register or
        /// chart.
        /// </summary>
        public const string OpenDesigner = "OpenDesigner";
        public const string Sync = "Sync";
        public const string OpenFormSettingsDialog = "OpenFormSettingsDialog";
        public const string AddTable = "AddTable";
        public const string AddRegister = "AddRegister";
        public const string AddChart = "AddChart";

        public const string ShowDialog = "ShowDialog";
        public const string Navigate = "Navigate";
    }

    public interface IAnalyticsSenderService
    {
        /// <summary>
        /// eventId is a plain string, so the constants above fit it directly.
        /// </summary>
        void SendEvent(string eventId);
        /// <summary>
        /// Overload that attaches one named string parameter to the event.
        /// </summary>
        void SendEvent(string eventId, string parameterName, string value);
        /// <summary>
        /// Reports an exception object instead of an event name.
        /// </summary>
        void SendException(System.Exception exception);
    }
}
