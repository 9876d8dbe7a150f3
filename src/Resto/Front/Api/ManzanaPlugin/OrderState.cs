namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Состояние заказа в программе лояльности. New идёт первым: записи, созданные без явного
    /// состояния, считаются новыми и отправляются при закрытии заказа.
    /// </summary>
    public enum OrderState
    {
        New,
        Paid,
        Canceled
    }
}
