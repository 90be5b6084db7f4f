/*
 * User control with only its XAML-defined content and no logic.
 */
using System.Windows.Controls;

namespace CountIT
{
    public partial class btnUp : UserControl
    {
        public btnUp()
        {
            InitializeComponent();
        }
    }
}
