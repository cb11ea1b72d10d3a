/*
 * Shows read-only details of the contact that is current in the contacts list, and passes on edit
 * requests. The constructor subscribes to the list's ContactSelected and
 * EditContactDetailsRequested events. On a selection it loads the contact from the repository,
 * raises change notices for the four displayed properties and then raises ContactChanged so that
 * dependants such as the history list can follow. On an edit request it resolves an
 * EditContactDetailsViewModel from the container over a Contact built from the current one, and
 * publishes it through the event aggregator.
 */
using System;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.Events;
using TortaliaSoftware.ContactsModule.Models;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using Unity.Resolution;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public sealed class ContactDetailsViewModel : NotificationObject, IContactDetailsViewModel
	{
		private readonly IUnityContainer _container;
		private readonly IRepository _repository;
		private readonly IEventAggregator _eventAggregator;
		private readonly IContactsViewModel _contactsViewModel;
		/// <summary>
		/// Null when nothing is selected, which makes every displayed property return null.
		/// </summary>
		private Contact _contact;

		public ContactDetailsViewModel(IUnityContainer container, IRepository repository, IEventAggregator eventAggregator,
			IContactsViewModel contactsViewModel)
		{
			if (container == null) throw new ArgumentNullException("container");
			if (repository == null) throw new ArgumentNullException("repository");
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			if (contactsViewModel == null) throw new ArgumentNullException("contactsViewModel");

			_container = container;
			_repository = repository;
			_eventAggregator = eventAggregator;
			_contactsViewModel = contactsViewModel;
			_contactsViewModel.ContactSelected += OnContactSelected;
			_contactsViewModel.EditContactDetailsRequested += OnEditContactDetailsRequested;
		}

		/// <summary>
		/// Starts with an empty delegate so it can be raised without a null check, even when
		/// nothing has subscribed.
		/// </summary>
		public event EventHandler<ContactChangedEventArgs> ContactChanged = delegate { };

		public string Name
		{
			get { return _contact == null ? null : _contact.Name; }
		}

		public string Address
		{
			get { return _contact == null ? null : _contact.Address; }
		}

		public string Email
		{
			get { return _contact == null ? null : _contact.Email; }
		}

		public string Phone
		{
			get { return _contact == null ? null : _contact.Phone; }
		}

		private void OnContactSelected(object sender, ContactSelectedEventArgs e)
		{
			// A null id means the list has no current item, so the contact is cleared and the
			// repository is not queried.
			_contact = e.ContactId == null ? null : _repository.LoadContact(e.ContactId.Value);
			RaisePropertyChanged(() => Name);
			RaisePropertyChanged(() => Address);
			RaisePropertyChanged(() => Email);
			RaisePropertyChanged(() => Phone);
			// Subscribers receive the instance held here, not a new one, so changes they make to
			// it, such as to its History, are shared with this view model.
			ContactChanged(this, new ContactChangedEventArgs(_contact));
		}

		private void OnEditContactDetailsRequested(object sender, EventArgs e)
		{
			// The override name must match the editor's constructor parameter "contact". The
			// editor receives a new Contact built from the current one, not the held instance.
			var parameter = new ParameterOverride("contact", new Contact(_contact));
			var editContactDetailsViewModel = _container.Resolve<EditContactDetailsViewModel>(parameter);
			_eventAggregator.GetEvent<EditContactDetailsEvent>().Publish(editContactDetailsViewModel);
		}
	}
}
