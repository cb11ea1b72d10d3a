/*
 * Loads the contact list's markup; the second constructor runs the first, then binds the view
 * model as DataContext.
 */
using System.Windows.Controls;
using TortaliaSoftware.ContactsModule.ViewModels;

namespace TortaliaSoftware.ContactsModule.Views
{
	public partial class ContactsView : UserControl
	{
		public ContactsView()
		{
			InitializeComponent();
		}

		public ContactsView(IContactsViewModel viewModel)
			: this()
		{
			DataContext = viewModel;
		}
	}
}
