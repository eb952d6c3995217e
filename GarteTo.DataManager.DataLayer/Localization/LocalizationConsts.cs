/*
 * Collects the section and key strings used to look up localized text. Each of the two resource
 * sections is reachable by two constant names with identical values, and a set of keys names the
 * built-in items. A common-errors section has its own two keys for database-file problems.
 */
namespace GarteTo.DataManager.DataLayer.Localization
{
  public static class LocalizationConsts
  {
    /// <summary>
    /// BasesSection holds the same string, so code using either name reads the same section.
    /// </summary>
    public const string DataLayerBuiltInBuiltInResourcesManagerBasesSection = "DataLayerBuiltInBuiltInResourcesManagerBases";
    /// <summary>
    /// Same string as DataLayerBuiltInBuiltInResourcesManagerTemplatesSection, so both names reach
    /// one section.
    /// </summary>
    public const string TemplatesSection = "DataLayerBuiltInBuiltInResourcesManagerTemplates";
    public const string DataLayerBuiltInBuiltInResourcesManagerTemplatesSection = "DataLayerBuiltInBuiltInResourcesManagerTemplates";
    public const string BasesSection = "DataLayerBuiltInBuiltInResourcesManagerBases";

    /// <summary>
    /// Keys for the built-in item names; the section they are looked up in is passed separately by
    /// the caller.
    /// </summary>
    public const string RentalManagementKey = "RentalManagement";
    public const string BooksKey = "Books";
    public const string CDKey = "CD";
    public const string ClassScheduleKey = "ClassSchedule";
    public const string DVDKey = "DVD";
    public const string EmployeesKey = "Employees";
    public const string ExpensesKey = "Expenses";
    public const string MoviesKey = "Movies";
    public const string OrdersKey = "Orders";
    public const string OrdersAdvancedKey = "OrdersAdvanced";
    public const string PurchasesKey = "Purchases";
    public const string RecipesKey = "Recipes";
    public const string SalaryKey = "Salary";
    public const string SalesKey = "Sales";
    public const string ShoppingListKey = "ShoppingList";
    public const string SoftwareKey = "Software";
    public const string SummerCampKey = "SummerCamp";
    public const string TasksKey = "Tasks";
    public const string VehicleMaintenanceKey = "VehicleMaintenance";
    public const string WineKey = "Wine";
    public const string InventoryKey = "Inventory";
    public const string PlacesKey = "Places";
    public const string FlowersKey = "Flowers";
    public const string PeopleKey = "People";

    /// <summary>
    /// Keys for errors about a database file that cannot be found or is not a correct database.
    /// </summary>
    public const string CommonErrorsSection = "CommonErrors";
    public const string DatabaseFileNotFoundKey = "DatabaseFileNotFound";
    public const string DatabaseFileNotCorrectKey = "DatabaseFileNotCorrect";

    public const string ProjectManagementKey = "ProjectManagement";
    public const string InvoicesKey = "Invoices";
  }
}
