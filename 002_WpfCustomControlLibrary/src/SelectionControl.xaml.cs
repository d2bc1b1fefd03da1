/*
 * Turns clicks on two buttons into the control's LeftBtnClicked and RightBtnClicked events. Each
 * private click handler calls a protected virtual raiser, which fires the matching event with
 * empty args only when it has subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfCustomControlLibrary
{
    public partial class SelectionControl : UserControl
    {       
        public event EventHandler LeftBtnClicked;
        public event EventHandler RightBtnClicked;

        public SelectionControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Virtual so that a subclass can act on a click, or suppress the event by not calling the
        /// base raiser.
        /// </summary>
        protected virtual void OnLeftBtnClicked()
        {
            if (LeftBtnClicked != null)
                LeftBtnClicked(this, EventArgs.Empty);
        }

        protected virtual void OnRightBtnClicked()
        {
            if (RightBtnClicked != null)
                RightBtnClicked(this, EventArgs.Empty);
        }

        private void OnLeftButtonClicked(object sender, RoutedEventArgs args)
        {
            this.OnLeftBtnClicked();
        }       

        private void OnRightButtonClicked(object sender, RoutedEventArgs e)
        {
            this.OnRightBtnClicked();
        }       
    }    
}
