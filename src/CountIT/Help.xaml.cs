/*
 * Code-behind for the help page, reached from MainPage's Help_Click, that only builds its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace CountIT
{
    public partial class Help : PhoneApplicationPage
    {
        public Help()
        {
            InitializeComponent();
        }
    }
}
