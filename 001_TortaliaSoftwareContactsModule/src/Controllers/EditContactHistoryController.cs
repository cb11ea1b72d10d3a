/*
 * Opens a modal dialog for editing a history entry whenever an EditContactHistoryEvent is
 * published, building the view from the view model carried as the event payload.
 */
using System;
using TortaliaSoftware.ContactsModule.Events;
using TortaliaSoftware.ContactsModule.ViewModels;
using TortaliaSoftware.ContactsModule.Views;
using Microsoft.Practices.Prism.Events;

namespace TortaliaSoftware.ContactsModule.Controllers {
  public sealed class EditContactHistoryController {
    private readonly IEventAggregator _eventAggregator;

		public EditContactHistoryController(IEventAggregator eventAggregator) {
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			_eventAggregator = eventAggregator;
			// Passing true keeps a strong reference to this handler, so the subscription stays
			// active regardless of who else holds the controller.
			_eventAggregator.GetEvent<EditContactHistoryEvent>().Subscribe(EditContactHistory, true);
		}

		/// <summary>
		///   Create and display the view for editing our contact history
		/// </summary>
		/// <param name="viewModel"> </param>
		private void EditContactHistory(EditContactHistoryViewModel viewModel) {
			var view = new EditContactHistoryView(viewModel);
			// ShowDialog blocks the publishing call until the dialog is closed.
			view.ShowDialog();
		}
	}
}
