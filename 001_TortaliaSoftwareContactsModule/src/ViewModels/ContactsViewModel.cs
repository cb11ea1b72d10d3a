/*
 * Holds the list of contact names shown in the contacts view and the commands that act on it.
 * Names come from the repository into a private List wrapped by a ListCollectionView. Each change
 * of its current item raises ContactSelected with that item's id, or null, which the details view
 * model uses to load the full contact. Adding resolves an EditContactDetailsViewModel over a new
 * Contact and publishes it. Editing only raises EditContactDetailsRequested, so the holder of the
 * loaded contact builds the editor. After a save, the editor calls ReloadContactsList to refresh
 * the names and reselect the saved contact.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using TortaliaSoftware.ContactsModule.Controllers;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.Events;
using TortaliaSoftware.ContactsModule.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using Unity.Resolution;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public sealed class ContactsViewModel : IContactsViewModel
	{
		private readonly IUnityContainer _container;
		private readonly IRepository _repository;
		private readonly IEventAggregator _eventAggregator;
		private readonly IConfirmationController _confirmationController;
		private readonly ListCollectionView _contacts;
		/// <summary>
		/// Backing list of _contacts. Reloads clear and refill it in place, so the view keeps the
		/// same source.
		/// </summary>
		private readonly List<ContactViewModel> _contactsList;

		private readonly DelegateCommand _editContactCommand;
		private readonly DelegateCommand _deleteContactCommand;

		public ContactsViewModel(IUnityContainer container, IRepository repository, IEventAggregator eventAggregator,
			IConfirmationController confirmationController)
		{
			if (container == null) throw new ArgumentNullException("container");
			if (repository == null) throw new ArgumentNullException("repository");
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			if (confirmationController == null) throw new ArgumentNullException("confirmationController");

			_container = container;
			_repository = repository;
			_eventAggregator = eventAggregator;
			_confirmationController = confirmationController;

			_contactsList = LoadContactsList();
			_contacts = new ListCollectionView(_contactsList);
			// A new view is on its first item; start with none, as no selection has been announced.
			_contacts.MoveCurrentToPosition(-1);
			// Subscribed after the position reset, so the constructor raises no ContactSelected.
			_contacts.CurrentChanged += OnCurrentContactChanged;

			// Adding needs no selection, so this command has no can-execute check.
			AddContactCommand = new DelegateCommand(AddContact);
			_editContactCommand = new DelegateCommand(EditContact, CanEditContact);
			_deleteContactCommand = new DelegateCommand(OnDeleteCommand, CanDeleteContact);
		}

		/// <summary>
		/// Empty delegates let both events be raised without null checks.
		/// </summary>
		public event EventHandler<ContactSelectedEventArgs> ContactSelected = delegate { };
		public event EventHandler EditContactDetailsRequested = delegate { };

		/// <summary>
		/// Refresh is required because the plain List raises no change notices. Moving to the
		/// matching item goes through OnCurrentContactChanged like any selection by the user. If no
		/// item has selectedContactId, the current item stays where Refresh left it.
		/// </summary>
		public void ReloadContactsList(long selectedContactId)
		{
			_contactsList.Clear();
			_contactsList.AddRange(LoadContactsList());
			_contacts.Refresh();

			foreach (ContactViewModel model in _contacts)
			{
				if (model.ContactId == selectedContactId)
				{
					_contacts.MoveCurrentTo(model);
					break;
				}
			}
		}

		public ICollectionView Contacts
		{
			get { return _contacts; }
		}

		public ICommand AddContactCommand { get; private set; }

		public ICommand EditContactCommand
		{
			get { return _editContactCommand; }
		}

		public ICommand DeleteContactCommand
		{
			get { return _deleteContactCommand; }
		}

		private List<ContactViewModel> LoadContactsList()
		{
			return _repository.LoadContactNames().ConvertAll(x => new ContactViewModel(x));
		}

		private void OnCurrentContactChanged(object sender, EventArgs e)
		{
			// A direct cast, because the view holds only ContactViewModel items. CurrentItem is
			// null when nothing is current.
			var vm = (ContactViewModel) _contacts.CurrentItem;
			long? contactId = vm == null ? (long?) null : vm.ContactId;
			// Raised before the commands are re-queried, so the details view model has already
			// reloaded by the time edit becomes available.
			ContactSelected(this, new ContactSelectedEventArgs(contactId));
			_editContactCommand.RaiseCanExecuteChanged();
			_deleteContactCommand.RaiseCanExecuteChanged();
		}

		private void AddContact()
		{
			// A new Contact starts the editor on an empty record. The override name must match the
			// editor's constructor parameter "contact".
			var parameterOverride = new ParameterOverride("contact", new Contact());
			var editContactDetailsViewModel = _container.Resolve<EditContactDetailsViewModel>(parameterOverride);
			_eventAggregator.GetEvent<EditContactDetailsEvent>().Publish(editContactDetailsViewModel);
		}

		private void EditContact()
		{
			// The details view model holds the loaded contact, so it builds the editor when this
			// event arrives.
			EditContactDetailsRequested(this, EventArgs.Empty);
		}

		private bool CanEditContact()
		{
			return _contacts.CurrentItem != null;
		}

		private void OnDeleteCommand()
		{
			var viewModel = _contacts.CurrentItem as ContactViewModel;
			if (viewModel == null) return;
			// The name goes into the prompt. For a contact named Ann, this gives "Are you sure you
			// want to delete Ann contact?".
			string confirmationMessage = string.Format("Are you sure you want to delete {0} contact?",
				viewModel.ContactName);
			_confirmationController.Show("Delete confirmation", confirmationMessage,
				result => { if (result) DeleteContact(); });
		}

		private void DeleteContact()
		{
			// The current item is read again because this runs only when the confirmation answer
			// arrives.
			var viewModel = _contacts.CurrentItem as ContactViewModel;
			if (viewModel == null) return;
			_repository.DeleteContact(viewModel.ContactId);
			// The contact is deleted in the repository first. Removing the item through the view
			// also removes it from _contactsList.
			_contacts.Remove(_contacts.CurrentItem);
			_editContactCommand.RaiseCanExecuteChanged();
			_deleteContactCommand.RaiseCanExecuteChanged();
		}

		private bool CanDeleteContact()
		{
			return _contacts.CurrentItem != null;
		}
	}
}
