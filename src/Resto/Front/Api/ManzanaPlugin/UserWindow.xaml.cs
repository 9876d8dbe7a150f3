using System;
using System.Windows;
using Resto.Front.Api.ManzanaPlugin.ManzanaService;
using Resto.Front.Api.UI;

namespace Resto.Front.Api.ManzanaPlugin
{
    /// <summary>
    /// Окно гостя программы лояльности
    /// </summary>
    public partial class UserWindow : Window
    {
        /// <summary>
        /// Выбор кассира: списать бонусы (true), не списывать (false); null, если окно закрыто без выбора
        /// </summary>
        public bool? Withdraw { get; private set; }

        /// <summary>
        /// Проверка баланса: только сведения о госте
        /// </summary>
        public UserWindow(BalanceResponseBase balance)
        {
            InitializeComponent();
            FullNameText.Text = balance.FullName;
            CardText.Text = "Карта: " + balance.Card?.Item;
            BalanceText.Text = "Доступно бонусов: " + balance.CardActiveBalance;
            MessageText.Text = balance.PersonalMessage?.Trim();
            WithdrawButton.Visibility = Visibility.Collapsed;
            NoWithdrawButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Гость на заказе: сведения о госте и выбор списания бонусов
        /// </summary>
        public UserWindow(Guid orderId, BalanceResponseBase balance, IViewManager viewManager) : this(balance)
        {
            WithdrawButton.Visibility = Visibility.Visible;
            NoWithdrawButton.Visibility = Visibility.Visible;
        }

        private void WithdrawButton_Click(object sender, RoutedEventArgs e)
        {
            Withdraw = true;
            Close();
        }

        private void NoWithdrawButton_Click(object sender, RoutedEventArgs e)
        {
            Withdraw = false;
            Close();
        }
    }
}
