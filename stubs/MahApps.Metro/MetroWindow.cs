// MahApps.Metro の代替(スタブ): 実パッケージの代わりに、各画面が継承する MetroWindow だけを置く。
// 見た目(Metro スタイル)は持たず、普通の Window として動く。
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// MetroWindow の代替(Window そのもの)
    /// </summary>
    public class MetroWindow : Window
    {
    }
}
