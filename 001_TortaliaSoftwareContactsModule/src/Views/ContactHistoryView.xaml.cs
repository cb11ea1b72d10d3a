/*
 * Loads the history list's markup; the second constructor runs the first, then binds the given
 * view model as DataContext.
 */
using System.Windows.Controls;
using TortaliaSoftware.ContactsModule.ViewModels;

namespace TortaliaSoftware.ContactsModule.Views
{
	public partial class ContactHistoryView : UserControl
	{
		public ContactHistoryView()
		{
			InitializeComponent();
		}

		public ContactHistoryView(IContactHistoryListViewModel viewModel)
			: this()
		{
			DataContext = viewModel;
		}
	}
}
