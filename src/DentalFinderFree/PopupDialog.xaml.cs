/*
 * Modal message box whose visible buttons depend on the dialog type. The OK type shows only OK,
 * and every other type shows Yes and No, with Cancel added only for YESNOCANCEL. The buttons array
 * is ordered like eDialogRet, so the enum value serves as an index in one direction and the array
 * position serves as the result in the other.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace DentalFinderFree
{
    /// <summary>
    /// 確認・警告のダイアログ
    /// </summary>
    public partial class PopupDialog : MetroWindow
    {
        /// <summary>
        /// 押されたボタン(ボタン以外で閉じたときは CANCEL)
        /// </summary>
        public eDialogRet result = eDialogRet.CANCEL;

        /// <summary>
        /// eDialogRet の並び(YES, NO, CANCEL, OK)
        /// </summary>
        private readonly Button[] buttons;

        public PopupDialog(eDialogType type, string message, eDialogRet defaultButton)
        {
            InitializeComponent();
            this.buttons = new Button[] { YesButton, NoButton, CancelButton, OKButton };
            Message.Text = message;
            if (type == eDialogType.OK)
            {
                YesButton.Visibility = Visibility.Collapsed;
                NoButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                OKButton.Visibility = Visibility.Collapsed;
            }
            if (type != eDialogType.YESNOCANCEL)
            {
                CancelButton.Visibility = Visibility.Collapsed;
            }
            // Casts defaultButton to its index, so YES picks buttons[0] and OK picks buttons[3].
            this.buttons[(int)defaultButton].IsDefault = true;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's position becomes the result. For example, NoButton sits at
            // index 1, which casts back to NO.
            this.result = (eDialogRet)Array.IndexOf(this.buttons, sender);
            this.Close();
        }
    }
}
