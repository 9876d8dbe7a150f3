/*
 * Plain data shapes for personal campaign records: a PersonalCampaign wraps a list of Value
 * entries, and each Value is a flat bag of auto-properties with no logic, validation or defaults
 * of its own. Callers fill and read these objects directly, so every rule about nulls, formats or
 * units lives in whatever code builds or consumes them. Many members are typed as object, so their
 * runtime type is only known once a value has been assigned.
 */
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Container whose only state is the entry list; it adds no behavior around it.
    /// </summary>
    public class PersonalCampaign
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned, and readers must check for null
        /// before iterating; an empty list and a null list are different states here.
        /// </summary>
        public List<Value> value { get; set; }
    }

    /// <summary>
    /// One campaign entry, holding its identity, validity window, contact and product link plus
    /// descriptive fields for every level of the product hierarchy.
    /// </summary>
    public class Value
    {
        public string Id { get; set; }
        /// <summary>
        /// Typed as object, so it can hold any value, for example a boxed number or a string; code
        /// reading it must test the runtime type before casting, unlike the string-typed limits
        /// below.
        /// </summary>
        public object GoodsQuantity { get; set; }
        public object GoodsQuantityPrice { get; set; }
        /// <summary>
        /// Held as text, so comparing it with a quantity means parsing first; a value such as "3"
        /// must become 3 before any numeric check, and null or non-numeric text must be handled by
        /// the parser used.
        /// </summary>
        public string MinGoodsQuantity { get; set; }
        public string MaxQuantity { get; set; }
        /// <summary>
        /// A plain bool, so an entry that never had it set reads as false, that is inactive.
        /// </summary>
        public bool IsActive { get; set; }
        public object Description { get; set; }
        public string LogoUrl { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// DateTime is not nullable, so an unset end reads as DateTime.MinValue rather than null; a
        /// window check would then treat the entry as already ended.
        /// </summary>
        public DateTime ActualEnd { get; set; }
        /// <summary>
        /// Same rule as the end: unset means DateTime.MinValue, which counts as started long ago.
        /// </summary>
        public DateTime ActualStart { get; set; }
        /// <summary>
        /// Card, partner and most descriptive fields are object-typed and carry no type guarantee;
        /// only the string-typed ones can be read as text without a check.
        /// </summary>
        public object CardId { get; set; }
        public string ContactId { get; set; }
        public object PartnerId { get; set; }
        public object PartnerName { get; set; }
        /// <summary>
        /// The product link is string-typed, like the contact id and the product list fields
        /// further down.
        /// </summary>
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string ProductExternalId { get; set; }
        public object ProductIconUrl { get; set; }
        public object ProductDescription { get; set; }
        /// <summary>
        /// From here, each hierarchy level (subgroup, group, subcategory, category, manufacturer,
        /// brand) repeats the same five fields: id, name, external id, icon URL and description.
        /// </summary>
        public object ProductSubGroupId { get; set; }
        public object ProductSubGroupName { get; set; }
        public object ProductSubGroupExternalId { get; set; }
        public object ProductSubGroupIconUrl { get; set; }
        public object ProductSubGroupDescription { get; set; }
        public object ProductGroupId { get; set; }
        public object ProductGroupName { get; set; }
        public object ProductGroupExternalId { get; set; }
        public object ProductGroupIconUrl { get; set; }
        public object ProductGroupDescription { get; set; }
        public object ProductSubCategoryId { get; set; }
        public object ProductSubCategoryName { get; set; }
        public object ProductSubCategoryExternalId { get; set; }
        public object ProductSubCategoryIconUrl { get; set; }
        public object ProductSubCategoryDescription { get; set; }
        public object ProductCategoryId { get; set; }
        public object ProductCategoryName { get; set; }
        public object ProductCategoryExternalId { get; set; }
        public object ProductCategoryIconUrl { get; set; }
        public object ProductCategoryDescription { get; set; }
        public object ManufacturerId { get; set; }
        public object ManufacturerName { get; set; }
        public object ManufacturerExternalId { get; set; }
        public object ManufacturerIconUrl { get; set; }
        public object ManufacturerDescription { get; set; }
        public object BrandId { get; set; }
        public object BrandName { get; set; }
        public object BrandExternalId { get; set; }
        public object BrandIconUrl { get; set; }
        public object BrandDescription { get; set; }
        /// <summary>
        /// The product list level is the only list group typed as strings; the other list levels
        /// below stay object-typed.
        /// </summary>
        public string ProductListId { get; set; }
        public string ProductListName { get; set; }
        public string ProductListExternalId { get; set; }
        public object ProductListIconUrl { get; set; }
        public object ProductListDescription { get; set; }
        public object ProductSubGroupListId { get; set; }
        public object ProductSubGroupListName { get; set; }
        public object ProductSubGroupListExternalId { get; set; }
        public object ProductSubGroupListIconUrl { get; set; }
        public object ProductSubGroupListDescription { get; set; }
        public object ProductGroupListId { get; set; }
        public object ProductGroupListName { get; set; }
        public object ProductGroupListExternalId { get; set; }
        public object ProductGroupListIconUrl { get; set; }
        public object ProductGroupListDescription { get; set; }
        public object ProductSubCategoryListId { get; set; }
        public object ProductSubCategoryListName { get; set; }
        public object ProductSubCategoryListExternalId { get; set; }
        public object ProductSubCategoryListIconUrl { get; set; }
        public object ProductSubCategoryListDescription { get; set; }
        public object ProductCategoryListId { get; set; }
        public object ProductCategoryListName { get; set; }
        public object ProductCategoryListExternalId { get; set; }
        public object ProductCategoryListIconUrl { get; set; }
        public object ProductCategoryListDescription { get; set; }
        public object ManufacturerListId { get; set; }
        public object ManufacturerListName { get; set; }
        public object ManufacturerListExternalId { get; set; }
        public object ManufacturerListIconUrl { get; set; }
        public object ManufacturerListDescription { get; set; }
        public object BrandListId { get; set; }
        public object BrandListName { get; set; }
        public object BrandListExternalId { get; set; }
        public object BrandListIconUrl { get; set; }
        public object BrandListDescription { get; set; }
        /// <summary>
        /// Characteristics are fixed numbered slots from 1 to 4, each with the same five fields; a
        /// fifth characteristic would need new properties, since there is no collection.
        /// </summary>
        public object ProductCharacteristicId1 { get; set; }
        public object ProductCharacteristicName1 { get; set; }
        public object ProductCharacteristicExternalId1 { get; set; }
        public object ProductCharacteristicIconUrl1 { get; set; }
        public object ProductCharacteristicDescription1 { get; set; }
        public object ProductCharacteristicId2 { get; set; }
        public object ProductCharacteristicName2 { get; set; }
        public object ProductCharacteristicExternalId2 { get; set; }
        public object ProductCharacteristicIconUrl2 { get; set; }
        public object ProductCharacteristicDescription2 { get; set; }
        public object ProductCharacteristicId3 { get; set; }
        public object ProductCharacteristicName3 { get; set; }
        public object ProductCharacteristicExternalId3 { get; set; }
        public object ProductCharacteristicIconUrl3 { get; set; }
        public object ProductCharacteristicDescription3 { get; set; }
        public object ProductCharacteristicId4 { get; set; }
        public object ProductCharacteristicName4 { get; set; }
        public object ProductCharacteristicExternalId4 { get; set; }
        public object ProductCharacteristicIconUrl4 { get; set; }
        public object ProductCharacteristicDescription4 { get; set; }
    }
}
