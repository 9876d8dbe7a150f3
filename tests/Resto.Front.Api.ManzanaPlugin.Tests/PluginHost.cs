// Test helper: the in-memory front (stubs/FrontHost) with the plug-in joined to it as its constructor joins it,
// less the WPF dispatcher and the retry timer, which cannot run under Mono.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using FrontHost;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Resto.Front.Api.ManzanaPlugin.Tests
{
    public sealed class PluginHost : IDisposable
    {
        public FrontHost.Front Front { get; } = new FrontHost.Front();
        /// <summary>
        /// GetUninitializedObject makes the plug-in without running its constructor or field
        /// initializers, so nothing of its own start-up runs; the handlers are joined to the front
        /// by hand below.
        /// </summary>
        public ManzanaPlugin Plugin { get; } = (ManzanaPlugin)FormatterServices.GetUninitializedObject(typeof(ManzanaPlugin));
        public ManzapaPaymentProcessor Processor { get; } = new ManzapaPaymentProcessor();
        /// <summary>
        /// GetTempFileName creates an empty file at this path; the constructor deletes it again
        /// before the storage opens it, so each host starts with no stored records.
        /// </summary>
        public string StorageFile { get; } = Path.GetTempFileName();

        public PluginHost()
        {
            Front.Log.Echo = false;
            Front.InitializePluginContext();
            Front.AddDiscountType(Properties.Settings.Default.discount_type);
            File.Delete(StorageFile);
            ManzanaPlugin.Storage = new ListStorage<ManzanaData>(StorageFile);
            // paymentProcessor is a private static field, so every host overwrites the one value;
            // the assembly-wide ban on parallel tests keeps one test's processor from replacing
            // another's mid-run.
            typeof(ManzanaPlugin).GetField("paymentProcessor", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Processor);

            Front.RegisterPaymentSystem(Processor, false);
            // Each Handler call binds a private instance method of the plug-in by exact name; a
            // misspelt name makes GetMethod return null and CreateDelegate throw, so renaming a
            // plug-in handler breaks every test at construction.
            Front.Notifications.NavigatingToPaymentScreen.Subscribe(Handler<Action<(IOrder, IPointOfSale, IOperationService, IViewManager, INavigatingToPaymentScreenOperationContext)>>("NavigatingToPaymentScreen"));
            // OrderChanged and ScreenChanged are joined with the plug-in object itself as the
            // observer, not with a named handler.
            Front.Notifications.OrderChanged.Subscribe(Plugin);
            Front.AddButtonToOrderEditScreen("ПРОГРАММА ЛОЯЛЬНОСТИ", Handler<Action<(IOrder, IOperationService, IViewManager)>>("OrderEditManzanaButtonClick"));
            Front.AddButtonToPluginsMenu("информация о госте", Handler<Action<(IViewManager, IReceiptPrinter)>>("GuestInfoButtonClick"));
            Front.AddButtonToPluginsMenu("синхронизация меню", Handler<Action<(IViewManager, IReceiptPrinter)>>("SyncMenu"));
            Front.AddButtonToPluginsMenu("Отправить блюдо", Handler<Action<(IViewManager, IReceiptPrinter)>>("SyncOneDish"));
            Front.Notifications.OrderStorned.Subscribe(Handler<Action<(IOrder, Guid, IUser)>>("OrderStorned"));
            Front.Notifications.ScreenChanged.Subscribe(Plugin);
            Front.Notifications.CafeSessionClosing.Subscribe(Handler<Action<(IReceiptPrinter, IViewManager)>>("CafeSessionClosing"));
        }

        /// <summary>
        /// CreateDelegate throws when the method's parameters do not match T, so a signature change
        /// in the plug-in fails here rather than when the event is raised.
        /// </summary>
        private T Handler<T>(string name) where T : class
        {
            return Delegate.CreateDelegate(typeof(T), Plugin, typeof(ManzanaPlugin).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)) as T;
        }

        /// <summary>The retry timer's callback, run once.</summary>
        public void RunRetryTimer()
        {
            // The callback takes one state argument, passed as null in a one-element array; it
            // runs on the test's thread, unlike a real timer.
            typeof(ManzanaPlugin).GetMethod("RetryTimerCallback", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Plugin, new object[] { null });
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already gone, so disposing after a test
            // that never saved is harmless.
            File.Delete(StorageFile);
        }
    }
}
