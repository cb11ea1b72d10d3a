/*
 * Code-behind for the contact details view. The constructor that takes a view model sets it as
 * DataContext, so the view's bindings read from that view model.
 */
using System.Windows.Controls;
using TortaliaSoftware.ContactsModule.ViewModels;

namespace TortaliaSoftware.ContactsModule.Views
{
	public partial class ContactDetailsView : UserControl
	{
		public ContactDetailsView()
		{
			InitializeComponent();
		}

		public ContactDetailsView(IContactDetailsViewModel viewModel)
			: this()
		{
			// Runs after InitializeComponent through the chained constructor, so the controls
			// exist before the bindings are resolved.
			DataContext = viewModel;
		}
	}
}
