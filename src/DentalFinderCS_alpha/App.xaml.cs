/*
 * WPF application class with no members of its own.
 */
using System.Windows;

namespace DentalFinderCS_alpha
{
    public class App : Application
    {
    }
}
