// Stand-in for the host's plug-in API (Resto.Front.Api.V7): the data types (orders, menu, payments, screens, dialogs); see README.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Common
{
    public interface IEntity
    {
        Guid Id { get; }
    }

    public interface IVersionedEntity
    {
    }

    [Serializable]
    public struct EntityChangedEventArgs<T> where T : class, IEntity
    {
        public EntityChangedEventArgs(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; }
    }
}

namespace Resto.Front.Api.Data.Assortment
{
    public enum ProductType
    {
        Goods = 0,
        Dish = 1,
        Modifier = 2,
        Service = 3,
        Rate = 4,
        Petrol = 5,
        HalfFinishedGoods = 6,
        ExternalGoods = 7,
        ForPurchase = 8,
    }

    public interface IProduct : ISerializable, IEntity
    {
        string Number { get; }

        string Name { get; }

        decimal Price { get; }

        string Description { get; }

        string DescriptionForeign { get; }

        string MeasuringUnitName { get; }

        IProductCategory Category { get; }

        decimal FoodValueProtein { get; }

        decimal FoodValueFat { get; }

        decimal FoodValueCarbohydrate { get; }

        decimal FoodValueCaloricity { get; }

        ProductType Type { get; }
    }

    public interface IProductCategory
    {
        string Name { get; }
    }

    public interface IProductGroup
    {
        string Number { get; }

        string Name { get; }
    }

    public interface ISimpleModifierBase
    {
        IProduct Product { get; }
    }

    public interface ISimpleModifier : ISerializable, ISimpleModifierBase
    {
    }

    public interface IChildModifierBase
    {
        IProduct Product { get; }
    }

    public interface IChildModifier : ISerializable, IChildModifierBase
    {
    }

    public interface IGroupModifier
    {
        IReadOnlyList<IChildModifier> Items { get; }
    }

    public static class ProductGroupExtensions
    {
        public static IReadOnlyList<IProductGroup> TryGetChildGroups(this IProductGroup productGroup)
        {
            return PluginContext.RequireOperations().TryGetChildGroups(productGroup);
        }

        public static IReadOnlyList<IProduct> TryGetChildProducts(this IProductGroup productGroup)
        {
            return PluginContext.RequireOperations().TryGetChildProducts(productGroup);
        }
    }
}

namespace Resto.Front.Api.Data.Cheques
{
    /// <summary>
    /// In this stub CashCheque has no members, and its serialization constructor and GetObjectData
    /// read and write nothing, unlike the host's class, which carries data.
    /// </summary>
    [Serializable]
    public class CashCheque : ISerializable
    {
        public CashCheque()
        {
        }

        protected CashCheque(SerializationInfo info, StreamingContext context)
        {
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }
    }
}

namespace Resto.Front.Api.Data.DataTransferObjects
{
    [Serializable]
    public class HierarchicalMenu : ISerializable
    {
        public HierarchicalMenu()
        {
        }

        protected HierarchicalMenu(SerializationInfo info, StreamingContext context)
        {
            ProductGroups = (IReadOnlyList<IProductGroup>)info.GetValue(nameof(ProductGroups), typeof(IReadOnlyList<IProductGroup>));
            Products = (IReadOnlyList<IProduct>)info.GetValue(nameof(Products), typeof(IReadOnlyList<IProduct>));
        }

        public IReadOnlyList<IProductGroup> ProductGroups { get; set; }

        public IReadOnlyList<IProduct> Products { get; set; }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(ProductGroups), ProductGroups);
            info.AddValue(nameof(Products), Products);
        }
    }
}

namespace Resto.Front.Api.Data.Orders
{
    public enum OrderStatus
    {
        New = 0,
        Bill = 1,
        Closed = 2,
        Deleted = 3,
    }

    public interface IOrder : ISerializable, IEntity, IVersionedEntity, IOrderStub
    {
        int Number { get; }

        OrderStatus Status { get; }

        decimal FullSum { get; }

        decimal ResultSum { get; }

        IReadOnlyList<IOrderRootItem> Items { get; }

        IReadOnlyList<IPaymentItem> Payments { get; }

        IReadOnlyList<IAppliedDiscountItem> AppliedDiscounts { get; }
    }

    public interface IOrderRootItem
    {
        bool Deleted { get; }
    }

    public interface IOrderCookingItem
    {
        decimal Amount { get; }
    }

    public interface IOrderProductItem : IOrderCookingItem, IOrderRootItem, ISerializable, IEntity, IOrderRootItemStub, IOrderCookingItemStub, IOrderProductItemStub
    {
        IProduct Product { get; }

        decimal Price { get; }

        IReadOnlyList<IOrderModifierItem> AssignedModifiers { get; }
    }

    public interface IOrderCompoundItem : IOrderCookingItem, IOrderRootItem, ISerializable, IEntity, IOrderRootItemStub, IOrderCookingItemStub, IOrderCompoundItemStub
    {
        IOrderCompoundItemComponent PrimaryComponent { get; }

        IOrderCompoundItemComponent SecondaryComponent { get; }

        IReadOnlyList<IOrderModifierItem> CommonModifiers { get; }
    }

    public interface IOrderCompoundItemComponent : ISerializable, IEntity, IOrderCompoundItemComponentStub
    {
        IProduct Product { get; }

        decimal Price { get; }

        IReadOnlyList<IOrderModifierItem> Modifiers { get; }
    }

    public interface IOrderModifierItem : ISerializable, IEntity, IOrderModifierItemStub
    {
        IProduct Product { get; }

        decimal Price { get; }

        decimal Amount { get; }
    }

    public interface IAppliedDiscountItem : ISerializable
    {
        IDiscountItem Discount { get; }

        decimal DiscountSum { get; }
    }

    public interface IDiscountItem : ISerializable
    {
        IDiscountType DiscountType { get; }
    }

    public interface IDiscountType
    {
        Guid Id { get; }

        string Name { get; }
    }

    public interface IPriceCategory
    {
    }
}

namespace Resto.Front.Api.Data.Organization
{
    public interface IPointOfSale
    {
    }
}

namespace Resto.Front.Api.Data.Payments
{
    public interface IPaymentItem : ISerializable, IEntity, IPaymentItemStub
    {
        IPaymentType Type { get; }
    }

    public interface IPaymentType
    {
        Guid Id { get; }

        string Name { get; }
    }

    public interface IPaymentItemAdditionalData
    {
    }
}

namespace Resto.Front.Api.Data.Screens
{
    public interface IScreen
    {
    }

    public interface IScreenWithOrder
    {
        IOrder Order { get; }
    }

    public interface IOrderEditScreen : ISerializable, IScreen, IScreenWithOrder
    {
    }

    public interface IOrderPayScreen : IScreen, IScreenWithOrder
    {
    }
}

namespace Resto.Front.Api.Data.Security
{
    public interface IUser
    {
    }

    public interface ICredentials
    {
    }
}

namespace Resto.Front.Api.Data.View
{
    public interface IInputDialogResult
    {
    }

    [Flags]
    public enum InputDialogTypes
    {
        Card = 1,
        Number = 2,
    }

    [Serializable]
    public sealed class CardInputDialogResult : IInputDialogResult
    {
        public CardInputDialogResult(string fullCardTrack, string track1, string track2, string track3)
        {
            FullCardTrack = fullCardTrack;
            Track1 = track1;
            Track2 = track2;
            Track3 = track3;
        }

        public string FullCardTrack { get; }

        public string Track1 { get; }

        public string Track2 { get; }

        public string Track3 { get; }
    }

    [Serializable]
    public sealed class BarcodeInputDialogResult : IInputDialogResult
    {
        public BarcodeInputDialogResult(string barcode)
        {
            Barcode = barcode;
        }

        public string Barcode { get; }
    }

    [Serializable]
    public sealed class PhoneInputDialogResult : IInputDialogResult
    {
        public PhoneInputDialogResult(string phoneNumber)
        {
            PhoneNumber = phoneNumber;
        }

        public string PhoneNumber { get; }
    }
}
