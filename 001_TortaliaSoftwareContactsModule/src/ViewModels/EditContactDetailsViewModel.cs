/*
 * Edits a single Contact received through the container and saves it. Each property setter writes
 * straight into that contact and raises a change notice only when the value differs. The Name
 * setter also re-queries the save command, since saving is allowed only while the contact's
 * ValidateName check passes. IDataErrorInfo reports the ValidateName message for Name and no error
 * for any other column. Saving stores the contact through the repository and asks the contacts
 * view model to reload its names and reselect this contact.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public sealed class EditContactDetailsViewModel : NotificationObject, IDataErrorInfo
	{
		private readonly IRepository _repository;
		private readonly IContactsViewModel _contactsViewModel;
		private readonly DelegateCommand _saveCommand;
		/// <summary>
		/// Changed in place by every setter and saved unchanged by SaveContact.
		/// </summary>
		private readonly Contact _contact;

		public EditContactDetailsViewModel(IRepository repository, IContactsViewModel contactsViewModel, Contact contact)
		{
			if (repository == null) throw new ArgumentNullException("repository");
			if (contactsViewModel == null) throw new ArgumentNullException("contactsViewModel");

			_repository = repository;
			_contactsViewModel = contactsViewModel;
			_contact = contact;

			_saveCommand = new DelegateCommand(SaveContact, CanSaveContact);
		}

		public ICommand SaveCommand
		{
			get { return _saveCommand; }
		}

		public string Name
		{
			get { return _contact.Name; }
			set
			{
				// Equal values are ignored, so entering the same text again raises no notice.
				if (value != _contact.Name)
				{
					_contact.Name = value;
					RaisePropertyChanged(() => Name);
					// Only Name takes part in CanSaveContact, so only this setter re-queries the
					// save command.
					_saveCommand.RaiseCanExecuteChanged();
				}
			}
		}

		public string Address
		{
			get { return _contact.Address; }
			set
			{
				if (value != _contact.Address)
				{
					_contact.Address = value;
					RaisePropertyChanged(() => Address);
				}
			}
		}

		public string City
		{
			get { return _contact.City; }
			set
			{
				if (value != _contact.City)
				{
					_contact.City = value;
					RaisePropertyChanged(() => City);
				}
			}
		}

		public string State
		{
			get { return _contact.State; }
			set
			{
				if (value != _contact.State)
				{
					_contact.State = value;
					RaisePropertyChanged(() => State);
				}
			}
		}

		public string PostalCode
		{
			get { return _contact.PostalCode; }
			set
			{
				if (value != _contact.PostalCode)
				{
					_contact.PostalCode = value;
					RaisePropertyChanged(() => PostalCode);
				}
			}
		}

		public string Country
		{
			get { return _contact.Country; }
			set
			{
				if (value != _contact.Country)
				{
					_contact.Country = value;
					RaisePropertyChanged(() => Country);
				}
			}
		}

		public string Email
		{
			get { return _contact.Email; }
			set
			{
				if (value != _contact.Email)
				{
					_contact.Email = value;
					RaisePropertyChanged(() => Email);
				}
			}
		}

		public string Phone
		{
			get { return _contact.Phone; }
			set
			{
				if (value != _contact.Phone)
				{
					_contact.Phone = value;
					RaisePropertyChanged(() => Phone);
				}
			}
		}

		#region IDataErrorInfo implementation

		/// <summary>
		/// Null means there is no object-level error. Validation is done per property through the
		/// indexer.
		/// </summary>
		public string Error
		{
			get { return null; }
		}

		/// <summary>
		/// WPF binding calls this for each bound property. Only Name is checked: the tuple's first
		/// item tells whether the name is valid and the second carries the message.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string errorMessage = null;

				switch (columnName)
				{
					case "Name":
						Tuple<bool, string> result = _contact.ValidateName();
						if (result.Item1 == false)
						{
							errorMessage = result.Item2;
						}
						break;
				}
				return errorMessage;
			}
		}

		#endregion

		private void SaveContact()
		{
			_repository.SaveContact(_contact);
			// Passes the id the contact has after SaveContact, so the list can select it again.
			_contactsViewModel.ReloadContactsList(_contact.ContactId);
		}

		private bool CanSaveContact()
		{
			// Uses the same rule as the Name error, so saving is disabled exactly when Name shows
			// an error.
			return _contact.ValidateName().Item1;
		}
	}
}
