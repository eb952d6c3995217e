/*
 * Builds fresh arrays on every call, describing the templates and sample databases embedded in the
 * assembly. Captions and names are looked up through the localization provider at that moment.
 * GetTemplates pairs a fixed UniqueName with an embedded .pdmt resource name and an image resource
 * name, and adds one blank descriptor that has no resource. GetDemoBases pairs a display name with
 * an embedded .pdmd resource name. Nothing is cached between calls, so every call reflects
 * whatever strings the provider returns when it runs.
 */
using GarteTo.DataManager.DataLayer.Localization;
using GarteTo.DataManager.Model.Data;
using GarteTo.Core.Localization;

namespace GarteTo.DataManager.DataLayer.BuiltIn
{
	/// <summary>
	/// Предоставляет доступ к встроенным в сборку ресурсам: готовым шаблонам таблиц
	/// (в формате <see cref="StoredTemplateDescriptor"/>) и демонстрационным базам.
	/// </summary>
	public static class BuiltInResourcesManager
	{
		/// <summary>
		/// The blank entry comes first, then an alphabetical run from Books to Wine, then
		/// Inventory, Places, Project management, Invoices and Rental property management appended
		/// outside that order; callers receive them in this order. UniqueName is a fixed English
		/// identifier that is never localized and does not always match the lookup key or the
		/// resource file: Class Schedule uses key ClassSchedule, Employees loads people-template,
		/// Orders loads flowers-template and Vehicle Maintenance loads auto-template. Code that
		/// identifies a template should compare UniqueName, not the localized Caption.
		/// </summary>
		public static StoredTemplateDescriptor[] GetTemplates()
		{
			// Each caption comes from GetLocalizedString with the group
			// DataLayerBuiltInBuiltInResourcesManagerTemplates, a key, and English text equal to
			// the entry's UniqueName. Invoices and Rental property management go through
			// LocalizationHelper, which makes the same call with the same group; the latter uses
			// key RentalManagement. The blank entry is a BlankTemplateDescriptor and sets neither
			// ResourceName nor ImageResourceName. Every resource name begins with
			// GarteTo.DataManager.DataLayer.BuiltIn.Templates, but inventory.pdmt, places.pdmt and
			// invoices.pdmt lack the -template suffix the others carry, so a new entry must copy
			// the exact embedded name rather than derive it.
			return new StoredTemplateDescriptor[]
			{
				new BlankTemplateDescriptor() { UniqueName = "Blank", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Blank", "Blank")},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Books", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Books", "Books"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.books-template.pdmt",
					ImageResourceName = "Books"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "CD", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "CD", "CD"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.cd-template.pdmt",
					ImageResourceName = "CD"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Class Schedule", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "ClassSchedule", "Class Schedule"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.schedule-template.pdmt",
					ImageResourceName = "ClassSchedule"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "DVD", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "DVD", "DVD"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.dvd-template.pdmt",
					ImageResourceName = "DVD"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Employees", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Employees", "Employees"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.people-template.pdmt",
					ImageResourceName = "Employees"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Expenses", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Expenses", "Expenses"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.expenses-template.pdmt",
					ImageResourceName = "Expenses"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Movies", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Movies", "Movies"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.movies-template.pdmt",
					ImageResourceName = "Movies"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Orders", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Orders", "Orders"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.flowers-template.pdmt",
					ImageResourceName = "Orders"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Orders (Advanced)", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "OrdersAdvanced", "Orders (Advanced)"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.advancedorders-template.pdmt",
					ImageResourceName = "AdvancedOrders"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Purchases", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Purchases", "Purchases"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.purchases-template.pdmt",
					ImageResourceName = "Purchases"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Recipes", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Recipes", "Recipes"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.recipes-template.pdmt",
					ImageResourceName = "Recipes"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Salary", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Salary", "Salary"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.salary-template.pdmt",
					ImageResourceName = "Salary"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Sales", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Sales", "Sales"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.sales-template.pdmt",
					ImageResourceName = "Sales"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Shopping List", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "ShoppingList", "Shopping List"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.shoppinglist-template.pdmt",
					ImageResourceName = "ShoppingList"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Software", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Software", "Software"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.software-template.pdmt",
					ImageResourceName = "Software"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Summer Camp", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "SummerCamp", "Summer Camp"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.summercamp-template.pdmt",
					ImageResourceName = "SummerCamp"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Tasks", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Tasks", "Tasks"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.tasks-template.pdmt",
					ImageResourceName = "Tasks"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Vehicle Maintenance", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "VehicleMaintenance", "Vehicle Maintenance"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.auto-template.pdmt",
					ImageResourceName = "VehicleMaintenance"},

				new BuiltInStoredTemplateDescriptor() { UniqueName = "Wine", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Wine", "Wine"),
					ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.wine-template.pdmt",
					ImageResourceName = "Wine"},

                new BuiltInStoredTemplateDescriptor() { UniqueName = "Inventory", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Inventory", "Inventory"),
                    ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.inventory.pdmt",
                    ImageResourceName = "inventory"},

                new BuiltInStoredTemplateDescriptor() { UniqueName = "Places", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "Places", "Places"),
                    ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.places.pdmt",
                    ImageResourceName = "Places"},

                new BuiltInStoredTemplateDescriptor() { UniqueName = "Project management", Caption = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerTemplates", "ProjectManagement", "Project management"),
                    ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.projectmanagement-template.pdmt",
                    ImageResourceName = "ProjectManagement"},

                new BuiltInStoredTemplateDescriptor() { UniqueName = "Invoices", Caption = LocalizationHelper.GetDataLayerBuiltInBuiltInResourcesManagerTemplatesInvoices(),
                    ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.invoices.pdmt",
                    ImageResourceName = "Invoices"},

                new BuiltInStoredTemplateDescriptor() { UniqueName = "Rental property management", Caption = LocalizationHelper.GetDataLayerBuiltInBuiltInResourcesManagerTemplatesRentalManagement(),
                    ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.Templates.rentalmanagement-template.pdmt",
                    ImageResourceName = "RentalPropertyManagement"}
			};
		}

		/// <summary>
		/// The declared element type is DatabaseNamedStreamSource, but the array built below is a
		/// NamedResource[], which C# array covariance allows. Its runtime type stays
		/// NamedResource[], so storing any other DatabaseNamedStreamSource kind into the returned
		/// array throws ArrayTypeMismatchException. Unlike templates, demo bases carry no fixed
		/// identifier here: Name is localized text that varies with the provider's strings, so it
		/// should not serve as a lookup key.
		/// </summary>
		public static DatabaseNamedStreamSource[] GetDemoBases()
		{
			// There are six sample databases, each a .pdmd file under
			// GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs. Names use the group
			// DataLayerBuiltInBuiltInResourcesManagerBases; Books goes through LocalizationHelper
			// with that same group and key Books. Keys do not always follow file names:
			// OrdersAdvanced maps to advancedorders.pdmd, and the invoices file is spelled
			// Invoices.pdmd with a capital letter, so resource names must be copied exactly as
			// embedded.
			return new NamedResource[]
			{
				new NamedResource() { Name = LocalizationHelper.GetDataLayerBuiltInBuiltInResourcesManagerBasesBooks(), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.books.pdmd"},
				new NamedResource() { Name = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerBases", "Flowers", "Flowers"), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.flowers.pdmd"},
				new NamedResource() { Name = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerBases", "OrdersAdvanced", "Orders (Advanced)"), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.advancedorders.pdmd"},
				new NamedResource() { Name = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerBases", "People", "People"), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.people.pdmd"},
				new NamedResource() { Name = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerBases", "Invoices", "Invoices"), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.Invoices.pdmd"},
                new NamedResource() { Name = LocalizationManager.LocalizationProvider.GetLocalizedString("DataLayerBuiltInBuiltInResourcesManagerBases", "Places", "Places"), ResourceName = "GarteTo.DataManager.DataLayer.BuiltIn.SampleDBs.places.pdmd"}
            };
		}
	}
}
