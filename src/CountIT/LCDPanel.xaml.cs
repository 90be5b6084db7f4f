/*
 * User control that shows the counter value as text and leaves the display blank at zero.
 */
using System.Windows.Controls;

namespace CountIT
{
    public partial class LCDPanel : UserControl
    {
        private int counter;

        public LCDPanel()
        {
            InitializeComponent();
            Counter = 0;
        }

        public int Counter
        {
            get
            {
                return counter;
            }

            // Zero clears the text instead of showing 0, so a reset counter looks empty, while 42
            // shows as 42.
            set
            {
                counter = value;
                if (counter == 0)
                {
                    CounterRun.Text = "";
                }
                else
                {
                    CounterRun.Text = counter.ToString();                    
                }
            }
        }
    }
}
