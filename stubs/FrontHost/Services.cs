// Stand-in for the POS front's log, notifications and cashier dialogs (answered from a queue); see README.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Data.Common;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Screens;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.Data.View;
using Resto.Front.Api.OperationContexts;
using Resto.Front.Api.UI;

namespace FrontHost
{
    public class ConsoleLog : ILog
    {
        private readonly object sync = new object();

        public bool Echo { get; set; } = true;

        public List<string> Infos { get; } = new List<string>();

        public List<string> Errors { get; } = new List<string>();

        public void Info(string message)
        {
            Write(Infos, "INFO ", message);
        }

        public void Error(string message)
        {
            Write(Errors, "ERROR", message);
        }

        private void Write(List<string> list, string level, string message)
        {
            lock (sync)
            {
                list.Add(message);
                if (Echo)
                {
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + level + " " + message);
                }
            }
        }
    }

    // A notification the host raises: subscribers get Raise's value, in subscription order; their exceptions reach the caller.
    public sealed class Subject<T> : INotification<T>, IObservable<T>
    {
        private readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public int SubscriberCount
        {
            get
            {
                lock (observers)
                {
                    return observers.Count;
                }
            }
        }

        public IDisposable Subscribe(Action<T> handler)
        {
            return Subscribe(new ActionObserver(handler ?? throw new ArgumentNullException(nameof(handler))));
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException(nameof(observer));
            }
            lock (observers)
            {
                observers.Add(observer);
            }
            return new Disposable(() =>
            {
                lock (observers)
                {
                    observers.Remove(observer);
                }
            });
        }

        public void Raise(T value)
        {
            IObserver<T>[] current;
            lock (observers)
            {
                current = observers.ToArray();
            }
            foreach (var observer in current)
            {
                observer.OnNext(value);
            }
        }

        private sealed class ActionObserver : IObserver<T>
        {
            private readonly Action<T> handler;

            public ActionObserver(Action<T> handler)
            {
                this.handler = handler;
            }

            public void OnNext(T value)
            {
                handler(value);
            }

            public void OnError(Exception error)
            {
            }

            public void OnCompleted()
            {
            }
        }
    }

    public class FrontNotifications : INotificationService
    {
        public Subject<(IOrder order, IPointOfSale pos, IOperationService os, IViewManager vm, INavigatingToPaymentScreenOperationContext context)> NavigatingToPaymentScreen { get; } = new Subject<(IOrder, IPointOfSale, IOperationService, IViewManager, INavigatingToPaymentScreenOperationContext)>();

        public Subject<EntityChangedEventArgs<IOrder>> OrderChanged { get; } = new Subject<EntityChangedEventArgs<IOrder>>();

        public Subject<(IOrder order, Guid newOrderId, IUser user)> OrderStorned { get; } = new Subject<(IOrder, Guid, IUser)>();

        public Subject<IScreen> ScreenChanged { get; } = new Subject<IScreen>();

        public Subject<(IReceiptPrinter printer, IViewManager vm)> CafeSessionClosing { get; } = new Subject<(IReceiptPrinter, IViewManager)>();

        INotification<(IOrder order, IPointOfSale pos, IOperationService os, IViewManager vm, INavigatingToPaymentScreenOperationContext context)> INotificationService.NavigatingToPaymentScreen => NavigatingToPaymentScreen;

        IObservable<EntityChangedEventArgs<IOrder>> INotificationService.OrderChanged => OrderChanged;

        INotification<(IOrder order, Guid newOrderId, IUser user)> INotificationService.OrderStorned => OrderStorned;

        IObservable<IScreen> INotificationService.ScreenChanged => ScreenChanged;

        INotification<(IReceiptPrinter printer, IViewManager vm)> INotificationService.CafeSessionClosing => CafeSessionClosing;
    }

    // Each dialog takes the next cashier input from Inputs: an int for a chooser, an IInputDialogResult (or null
    // for cancel) for an input dialog, a string (or null) for the keyboard. An empty queue or a wrong kind throws.
    public class ViewManager : IViewManager
    {
        public Queue<object> Inputs { get; } = new Queue<object>();

        // Titles of the dialogs shown, in order.
        public List<string> Dialogs { get; } = new List<string>();

        public List<string> ErrorPopups { get; } = new List<string>();

        public List<(string Title, string Message)> OkPopups { get; } = new List<(string, string)>();

        public IList<string> LastChooserItems { get; private set; }

        public ExtendedInputDialogSettings LastExtendedInputSettings { get; private set; }

        public void Enqueue(params object[] inputs)
        {
            foreach (var input in inputs)
            {
                Inputs.Enqueue(input);
            }
        }

        public IInputDialogResult ShowExtendedInputDialog(string title, string hint, ExtendedInputDialogSettings settings)
        {
            LastExtendedInputSettings = settings;
            return Next<IInputDialogResult>(title, true);
        }

        /// <summary>
        /// The dialog type and initial value are ignored in this stub, and whatever result is
        /// queued comes back as it is.
        /// </summary>
        public IInputDialogResult ShowInputDialog(string title, InputDialogTypes type, int? initialValue = null)
        {
            return Next<IInputDialogResult>(title, true);
        }

        /// <summary>
        /// The preselected index and button width are ignored in this stub.
        /// </summary>
        public int ShowChooserPopup(string title, IList<string> input, int selectedItemIndex = -1, ButtonWidth buttonWidth = ButtonWidth.Normal)
        {
            LastChooserItems = input?.ToList();
            var choice = Next<int?>(title, false).Value;
            if (choice < -1 || choice >= (input?.Count ?? 0))
            {
                throw new InvalidOperationException("Choice " + choice + " is out of range for '" + title + "'.");
            }
            return choice;
        }

        /// <summary>
        /// The message is only recorded in this stub, while the real front shows the popup to the
        /// cashier.
        /// </summary>
        public void ShowErrorPopup(string message)
        {
            ErrorPopups.Add(message);
        }

        public void ShowOkPopup(string title, string message)
        {
            OkPopups.Add((title, message));
        }

        /// <summary>
        /// The initial text, length limit and other settings are ignored in this stub, so a queued
        /// string longer than maxLength comes back whole.
        /// </summary>
        public string ShowKeyboard(string title, string initialText = "", bool isMultiline = true, int maxLength = 2147483647, bool capitalize = false, bool isPassword = false)
        {
            return Next<string>(title, true);
        }

        private T Next<T>(string title, bool nullAllowed)
        {
            Dialogs.Add(title);
            if (Inputs.Count == 0)
            {
                throw new InvalidOperationException("No cashier input queued for '" + title + "'.");
            }
            var input = Inputs.Dequeue();
            if (input is T typed && (input != null || nullAllowed))
            {
                return typed;
            }
            if (input == null && nullAllowed)
            {
                return default(T);
            }
            throw new InvalidOperationException("Queued input " + (input?.GetType().Name ?? "null") + " does not answer '" + title + "' (" + typeof(T).Name + ").");
        }
    }
}
