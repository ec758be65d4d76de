using System.Windows;

namespace SimplyGoodPictures.View
{
    /// <summary>
    /// Interaction logic for MessageBox.xaml: one message and an OK button that closes the box.
    /// </summary>
    public partial class MessageBox : Window
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBox" /> class.
        /// </summary>
        public MessageBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the text shown in the box.
        /// </summary>
        /// <param name="message">The message text</param>
        public void SetMessage(
            string message)
        {
            this.textMessage.Text = message;
        }

        /// <summary>
        /// OK button Click handler
        /// </summary>
        /// <param name="sender">Selected button</param>
        /// <param name="e">Routed event args</param>
        private void ButtonOk_Click(
            object sender,
            RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
