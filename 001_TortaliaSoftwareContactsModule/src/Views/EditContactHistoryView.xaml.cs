using System.Windows;
using TortaliaSoftware.ContactsModule.ViewModels;

namespace TortaliaSoftware.ContactsModule.Views
{
	public partial class EditContactHistoryView : Window
	{
		public EditContactHistoryView(EditContactHistoryViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
		}

		/// <summary>
		/// Closes the dialog; the button's SaveCommand runs right after this handler, before
		/// ShowDialog returns.
		/// </summary>
		private void OnSave(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}
	}
}
