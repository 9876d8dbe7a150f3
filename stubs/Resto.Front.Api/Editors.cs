// Stand-in for the host's plug-in API (Resto.Front.Api.V7): edit sessions and the entity stubs they take; see README.
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Editors
{
    public interface IEditSession
    {
        INewPaymentItemStub AddPaymentItem(decimal paymentSum, IPaymentItemAdditionalData additionalData, IPaymentType paymentType, IOrderStub order);

        void ChangePaymentItemSum(decimal paymentSum, decimal? minPaymentSum, decimal? maxPaymentSum, IPaymentItemStub paymentItem, IOrderStub order);

        void DeletePaymentItem(IPaymentItem paymentItem, IOrderStub order);

        // Stand-in only: what OperationServiceExtensions put into a session.
        void AddFlexibleSumDiscount(decimal sum, IDiscountType discountType, IOrderStub order);

        void DeleteDiscount(IDiscountItem discountItem, IOrderStub order);

        void AddOrderExternalData(string key, string value, bool isPublic, IOrderStub order);

        void DeleteOrderExternalData(string key, IOrderStub order);
    }

    public interface ISubmittedEntities
    {
    }
}

namespace Resto.Front.Api.Editors.Stubs
{
    public interface IOrderStub
    {
    }

    public interface INewEntityStub
    {
    }

    public interface IPaymentItemStub
    {
    }

    public interface INewPaymentItemStub : INewEntityStub, IPaymentItemStub
    {
    }

    public interface IOrderRootItemStub
    {
    }

    public interface IOrderCookingItemStub
    {
    }

    public interface IOrderProductItemStub
    {
    }

    public interface IOrderCompoundItemStub
    {
    }

    public interface IOrderCompoundItemComponentStub
    {
    }

    public interface IOrderModifierItemStub
    {
    }
}
