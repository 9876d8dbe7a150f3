// Stand-in for the POS front's data (orders, menu, payments, discounts, screens), kept in memory; see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Editors;
using Resto.Front.Api.Editors.Stubs;
using Resto.Front.Api.OperationContexts;

namespace FrontHost
{
    public abstract class Entity : ISerializable
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Id), Id);
        }
    }

    public class Order : Entity, IOrder
    {
        public int Number { get; set; }

        public OrderStatus Status { get; set; }

        public List<IOrderRootItem> Items { get; } = new List<IOrderRootItem>();

        public List<IPaymentItem> Payments { get; } = new List<IPaymentItem>();

        public List<IAppliedDiscountItem> AppliedDiscounts { get; } = new List<IAppliedDiscountItem>();

        public Dictionary<string, string> ExternalData { get; } = new Dictionary<string, string>();

        public HashSet<string> PublicExternalDataKeys { get; } = new HashSet<string>();

        // Non-deleted items: amount * price of products and compound components, plus every modifier's amount * price.
        public decimal FullSum => Items.Where(a => !a.Deleted).Sum(ItemSum);

        public decimal ResultSum => Math.Max(0, FullSum - AppliedDiscounts.Sum(a => a.DiscountSum));

        IReadOnlyList<IOrderRootItem> IOrder.Items => Items;

        IReadOnlyList<IPaymentItem> IOrder.Payments => Payments;

        IReadOnlyList<IAppliedDiscountItem> IOrder.AppliedDiscounts => AppliedDiscounts;

        public OrderProductItem AddProduct(IProduct product, decimal amount = 1, decimal? price = null)
        {
            var item = new OrderProductItem(product, amount, price);
            Items.Add(item);
            return item;
        }

        public OrderCompoundItem AddCompound(decimal amount, IProduct primary, IProduct secondary = null)
        {
            var item = new OrderCompoundItem(amount, primary, secondary);
            Items.Add(item);
            return item;
        }

        private static decimal ItemSum(IOrderRootItem item)
        {
            decimal sum = 0;
            if (item is IOrderProductItem product)
            {
                sum += product.Amount * product.Price + ModifiersSum(product.AssignedModifiers);
            }
            if (item is IOrderCompoundItem compound)
            {
                foreach (var component in new[] { compound.PrimaryComponent, compound.SecondaryComponent }.Where(a => a != null))
                {
                    sum += compound.Amount * component.Price + ModifiersSum(component.Modifiers);
                }
                sum += ModifiersSum(compound.CommonModifiers);
            }
            return sum;
        }

        private static decimal ModifiersSum(IEnumerable<IOrderModifierItem> modifiers)
        {
            return modifiers?.Sum(a => a.Amount * a.Price) ?? 0;
        }
    }

    public class OrderProductItem : Entity, IOrderProductItem
    {
        public OrderProductItem(IProduct product, decimal amount = 1, decimal? price = null)
        {
            Product = product;
            Amount = amount;
            Price = price ?? product.Price;
        }

        public IProduct Product { get; set; }

        public decimal Amount { get; set; }

        public decimal Price { get; set; }

        public bool Deleted { get; set; }

        public List<IOrderModifierItem> AssignedModifiers { get; } = new List<IOrderModifierItem>();

        IReadOnlyList<IOrderModifierItem> IOrderProductItem.AssignedModifiers => AssignedModifiers;

        public OrderProductItem AddModifier(IProduct product, decimal amount = 1, decimal? price = null)
        {
            AssignedModifiers.Add(new OrderModifierItem(product, amount, price));
            return this;
        }
    }

    public class OrderCompoundItem : Entity, IOrderCompoundItem
    {
        public OrderCompoundItem(decimal amount, IProduct primary, IProduct secondary = null)
        {
            Amount = amount;
            PrimaryComponent = new OrderCompoundItemComponent(primary);
            SecondaryComponent = secondary == null ? null : new OrderCompoundItemComponent(secondary);
        }

        public decimal Amount { get; set; }

        public bool Deleted { get; set; }

        public OrderCompoundItemComponent PrimaryComponent { get; set; }

        public OrderCompoundItemComponent SecondaryComponent { get; set; }

        public List<IOrderModifierItem> CommonModifiers { get; } = new List<IOrderModifierItem>();

        IOrderCompoundItemComponent IOrderCompoundItem.PrimaryComponent => PrimaryComponent;

        IOrderCompoundItemComponent IOrderCompoundItem.SecondaryComponent => SecondaryComponent;

        IReadOnlyList<IOrderModifierItem> IOrderCompoundItem.CommonModifiers => CommonModifiers;

        public OrderCompoundItem AddCommonModifier(IProduct product, decimal amount = 1, decimal? price = null)
        {
            CommonModifiers.Add(new OrderModifierItem(product, amount, price));
            return this;
        }
    }

    public class OrderCompoundItemComponent : Entity, IOrderCompoundItemComponent
    {
        public OrderCompoundItemComponent(IProduct product, decimal? price = null)
        {
            Product = product;
            Price = price ?? product.Price;
        }

        public IProduct Product { get; set; }

        public decimal Price { get; set; }

        public List<IOrderModifierItem> Modifiers { get; } = new List<IOrderModifierItem>();

        IReadOnlyList<IOrderModifierItem> IOrderCompoundItemComponent.Modifiers => Modifiers;

        public OrderCompoundItemComponent AddModifier(IProduct product, decimal amount = 1, decimal? price = null)
        {
            Modifiers.Add(new OrderModifierItem(product, amount, price));
            return this;
        }
    }

    public class OrderModifierItem : Entity, IOrderModifierItem
    {
        public OrderModifierItem(IProduct product, decimal amount = 1, decimal? price = null)
        {
            Product = product;
            Amount = amount;
            Price = price ?? product.Price;
        }

        public IProduct Product { get; set; }

        public decimal Price { get; set; }

        public decimal Amount { get; set; }
    }

    public class DiscountType : IDiscountType
    {
        public DiscountType(string name)
        {
            Name = name;
        }

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }
    }

    public class DiscountItem : Entity, IDiscountItem
    {
        public DiscountItem(IDiscountType discountType)
        {
            DiscountType = discountType;
        }

        public IDiscountType DiscountType { get; }
    }

    public class AppliedDiscountItem : Entity, IAppliedDiscountItem
    {
        public AppliedDiscountItem(IDiscountItem discount, decimal discountSum)
        {
            Discount = discount;
            DiscountSum = discountSum;
        }

        public IDiscountItem Discount { get; }

        public decimal DiscountSum { get; set; }
    }

    public class PaymentType : IPaymentType
    {
        public PaymentType(string name, IPaymentProcessor processor = null)
        {
            Name = name;
            Processor = processor;
        }

        public Guid Id { get; set; } = Guid.NewGuid();

        public string Name { get; set; }

        // The registered payment system this type is bound to; null for the host's own types (cash, card).
        public IPaymentProcessor Processor { get; }

        public bool CanProcessPaymentReturnWithoutOrder { get; set; }
    }

    public class PaymentItem : Entity, IPaymentItem, INewPaymentItemStub
    {
        public PaymentItem(IPaymentType type, decimal sum)
        {
            Type = type;
            Sum = sum;
        }

        public IPaymentType Type { get; }

        public decimal Sum { get; set; }

        public decimal? MinSum { get; set; }

        public decimal? MaxSum { get; set; }

        public IPaymentItemAdditionalData AdditionalData { get; set; }
    }

    public class ProductCategory : IProductCategory
    {
        public ProductCategory(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public class Product : Entity, IProduct
    {
        public Product(string number, string name, decimal price, ProductType type = ProductType.Dish)
        {
            Number = number;
            Name = name;
            Price = price;
            Type = type;
        }

        public string Number { get; set; }

        public string Name { get; set; }

        public decimal Price { get; set; }

        public string Description { get; set; }

        public string DescriptionForeign { get; set; }

        public string MeasuringUnitName { get; set; } = "порц";

        public IProductCategory Category { get; set; }

        public decimal FoodValueProtein { get; set; }

        public decimal FoodValueFat { get; set; }

        public decimal FoodValueCarbohydrate { get; set; }

        public decimal FoodValueCaloricity { get; set; }

        public ProductType Type { get; set; }

        public List<ISimpleModifier> SimpleModifiers { get; } = new List<ISimpleModifier>();

        public List<IGroupModifier> GroupModifiers { get; } = new List<IGroupModifier>();

        public Product AddSimpleModifier(IProduct modifier)
        {
            SimpleModifiers.Add(new SimpleModifier(modifier));
            return this;
        }

        public Product AddGroupModifier(params IProduct[] children)
        {
            GroupModifiers.Add(new GroupModifier(children));
            return this;
        }
    }

    public class ProductGroup : IProductGroup
    {
        public ProductGroup(string number, string name)
        {
            Number = number;
            Name = name;
        }

        public string Number { get; set; }

        public string Name { get; set; }

        public List<IProductGroup> ChildGroups { get; } = new List<IProductGroup>();

        public List<IProduct> ChildProducts { get; } = new List<IProduct>();

        public ProductGroup AddGroup(ProductGroup group)
        {
            ChildGroups.Add(group);
            return group;
        }

        public Product AddProduct(Product product)
        {
            ChildProducts.Add(product);
            return product;
        }
    }

    public class SimpleModifier : Entity, ISimpleModifier
    {
        public SimpleModifier(IProduct product)
        {
            Product = product;
        }

        public IProduct Product { get; }
    }

    public class ChildModifier : Entity, IChildModifier
    {
        public ChildModifier(IProduct product)
        {
            Product = product;
        }

        public IProduct Product { get; }
    }

    public class GroupModifier : IGroupModifier
    {
        public GroupModifier(IEnumerable<IProduct> children)
        {
            Items.AddRange(children.Select(a => new ChildModifier(a)));
        }

        public List<IChildModifier> Items { get; } = new List<IChildModifier>();

        IReadOnlyList<IChildModifier> IGroupModifier.Items => Items;
    }

    public class OrderEditScreen : IOrderEditScreen
    {
        public OrderEditScreen(IOrder order)
        {
            Order = order;
        }

        public IOrder Order { get; }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(Order), Order?.Id);
        }
    }

    public class OrderPayScreen : IOrderPayScreen
    {
        public OrderPayScreen(IOrder order)
        {
            Order = order;
        }

        public IOrder Order { get; }
    }

    public class User : IUser
    {
        public User(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class Credentials : ICredentials
    {
        public Credentials(string pin)
        {
            Pin = pin;
        }

        public string Pin { get; }
    }

    public class PointOfSale : IPointOfSale
    {
        public string Name { get; set; } = "POS 1";
    }

    public class ReceiptPrinter : IReceiptPrinter
    {
    }

    public class PaymentDataContext : IPaymentDataContext
    {
    }

    public class NavigatingToPaymentScreenContext : INavigatingToPaymentScreenOperationContext
    {
    }

    public class SubmittedEntities : ISubmittedEntities
    {
    }
}
