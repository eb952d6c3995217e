/*
 * Enumerates the parts of an address that a filter can target, each with a localizable display
 * name from one resource group.
 */
using GarteTo.Core.Localization;
using GarteTo.Core.Utils;

namespace GarteTo.DataManager.Model.Data.Filtering.AddressFilters
{
	public enum AddressMember
	{
		/// <summary>
		/// Any is zero, so it is also the value of a default or uninitialized AddressMember field.
		/// </summary>
		[LocalizableName("ModelDataFilteringAddressFilters", "Any", "Any")]
		Any = 0,
		[LocalizableName("ModelDataFilteringAddressFilters", "Country", "Country")]
		Country = 1,
		[LocalizableName("ModelDataFilteringAddressFilters", "Region", "Region")]
		Region = 2,
		[LocalizableName("ModelDataFilteringAddressFilters", "City", "City")]
		City = 3,
		[LocalizableName("ModelDataFilteringAddressFilters", "PostalCode", "Postal code")]
		PostalCode = 4,
		[LocalizableName("ModelDataFilteringAddressFilters", "AnyAddressLine", "Any address line")]
		AnyAddressLine = 5,
		[LocalizableName("ModelDataFilteringAddressFilters", "AddressLine1", "Address line 1")]
		AddressLine1 = 6,
		[LocalizableName("ModelDataFilteringAddressFilters", "AddressLine2", "Address line 2")]
		AddressLine2 = 7
	}
}
