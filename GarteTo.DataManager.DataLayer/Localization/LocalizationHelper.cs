/*
 * Three fixed localized lookups. Each method asks the current LocalizationManager provider at call
 * time, passing a group, a key and English caption text, and returns the provider's string
 * unchanged. BuiltInResourcesManager uses them for the Invoices and Rental property management
 * templates and for the Books demo base.
 */
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.DataLayer.Localization
{
    internal class LocalizationHelper
    {
        public static string GetDataLayerBuiltInBuiltInResourcesManagerTemplatesInvoices()
        {
            return LocalizationManager.LocalizationProvider.GetLocalizedString( "DataLayerBuiltInBuiltInResourcesManagerTemplates", "Invoices", "Invoices" );
        }

        public static string GetDataLayerBuiltInBuiltInResourcesManagerBasesBooks()
        {
            return LocalizationManager.LocalizationProvider.GetLocalizedString( "DataLayerBuiltInBuiltInResourcesManagerBases", "Books", "Books" );
        }

        public static string GetDataLayerBuiltInBuiltInResourcesManagerTemplatesRentalManagement()
        {
            return LocalizationManager.LocalizationProvider.GetLocalizedString( "DataLayerBuiltInBuiltInResourcesManagerTemplates", "RentalManagement", "Rental property management" );
        }
    }
}
