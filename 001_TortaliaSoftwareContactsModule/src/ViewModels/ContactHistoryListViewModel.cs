/*
 * Lists the history entries of the contact held by the details view model and drives add, edit and
 * delete for them. A ContactChanged event replaces the held contact and rebuilds the list. A
 * ListCollectionView wraps a private List of ContactHistoryViewModel items, and its current item
 * gates the edit and delete commands. Add and edit resolve an EditContactHistoryViewModel through
 * the container and publish it on the event aggregator. That editor calls SaveContactHistory,
 * which merges the entry into the contact, saves the whole contact through the repository and
 * rebuilds the list. Delete asks for confirmation first.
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
	public sealed class ContactHistoryListViewModel : IContactHistoryListViewModel
	{
		private readonly IUnityContainer _container;
		private readonly IRepository _repository;
		private readonly IEventAggregator _eventAggregator;
		private readonly IConfirmationController _confirmationController;
		private readonly IContactDetailsViewModel _contactDetailsViewModel;

		/// <summary>
		/// Shared with the details view model through ContactChanged. History edits are applied to
		/// this instance before it is saved.
		/// </summary>
		private Contact _contact;
		/// <summary>
		/// Backing store of _history. It is cleared and refilled in place, never replaced, because
		/// the view keeps the reference it was given.
		/// </summary>
		private readonly List<ContactHistoryViewModel> _historyList = new List<ContactHistoryViewModel>();
		private readonly ListCollectionView _history;

		private readonly DelegateCommand _addCommand;
		private readonly DelegateCommand _editCommand;
		private readonly DelegateCommand _deleteCommand;

		public ContactHistoryListViewModel(IUnityContainer container, IRepository repository,
			IEventAggregator eventAggregator, IConfirmationController confirmationController,
			IContactDetailsViewModel contactDetailsViewModel)
		{
			if (container == null) throw new ArgumentNullException("container");
			if (repository == null) throw new ArgumentNullException("repository");
			if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
			if (confirmationController == null) throw new ArgumentNullException("confirmationController");
			if (contactDetailsViewModel == null) throw new ArgumentNullException("contactDetailsViewModel");

			_container = container;
			_repository = repository;
			_eventAggregator = eventAggregator;
			_confirmationController = confirmationController;
			_contactDetailsViewModel = contactDetailsViewModel;
			_contactDetailsViewModel.ContactChanged += OnContactChanged;

			_history = new ListCollectionView(_historyList);
			// A change of current item only re-queries whether edit and delete can run.
			_history.CurrentChanged += OnCurrentHistoryChanged;

			_addCommand = new DelegateCommand(AddHistory, CanAddHistory);
			_editCommand = new DelegateCommand(EditHistory, CanEditHistory);
			_deleteCommand = new DelegateCommand(OnDeleteCommand, CanDeleteHistory);
		}

		public ICollectionView History
		{
			get { return _history; }
		}

		public ICommand AddCommand
		{
			get { return _addCommand; }
		}

		public ICommand EditCommand
		{
			get { return _editCommand; }
		}

		public ICommand DeleteCommand
		{
			get { return _deleteCommand; }
		}

		/// <summary>
		/// Requires a held contact. A ContactHistoryId of 0 marks a new entry, which is appended.
		/// Any other id replaces the entry with the same id. If that id is not found, the history
		/// list is left as it was, but the contact is still saved.
		/// </summary>
		public void SaveContactHistory(ContactHistory contactHistory)
		{
			if (contactHistory.ContactHistoryId == 0)
			{
				_contact.History.Add(contactHistory);
			}
			else
			{
				int index = _contact.History.FindIndex(x => x.ContactHistoryId == contactHistory.ContactHistoryId);
				if (index != -1)
				{
					_contact.History[index] = contactHistory;
				}
			}
			_repository.SaveContact(_contact);
			// Rebuilds the list from _contact.History and makes current the entry whose id matches
			// the one contactHistory carries after the save.
			UpdateHistoryList(contactHistory.ContactHistoryId);
		}

		private void OnContactChanged(object sender, ContactChangedEventArgs e)
		{
			_contact = e.Contact;
			// Passing null makes the first entry current, if there is one.
			UpdateHistoryList(null);
			// Whether add can run depends only on whether a contact is held, so it is re-queried
			// only here.
			_addCommand.RaiseCanExecuteChanged();
		}

		private void OnCurrentHistoryChanged(object sender, EventArgs e)
		{
			_editCommand.RaiseCanExecuteChanged();
			_deleteCommand.RaiseCanExecuteChanged();
		}

		/// <summary>
		/// Rebuilds the list from the held contact. When an id is given, the matching entry becomes
		/// current; if none matches, the current item stays where Refresh left it. When null is
		/// given, the first entry becomes current unless the list is empty.
		/// </summary>
		private void UpdateHistoryList(long? selectedHistoryId)
		{
			_historyList.Clear();
			_historyList.AddRange(LoadHistoryList());
			// Needed because a plain List raises no change notices that the view could follow.
			_history.Refresh();
			if (selectedHistoryId != null)
			{
				foreach (ContactHistoryViewModel history in _history)
				{
					if (history.ContactHistoryId == selectedHistoryId.Value)
					{
						_history.MoveCurrentTo(history);
						break;
					}
				}
			}
			else if (!_history.IsEmpty)
			{
				_history.MoveCurrentToFirst();
			}
		}

		private List<ContactHistoryViewModel> LoadHistoryList()
		{
			// With no contact held, the list is emptied rather than left showing the previous
			// contact's entries.
			if (_contact == null) return new List<ContactHistoryViewModel>();
			return _contact.History.ConvertAll(x => new ContactHistoryViewModel(x));
		}

		private void AddHistory()
		{
			// Opens the editor on a new entry built for the held contact.
			AddEditHistory(new ContactHistory(_contact));
		}

		private bool CanAddHistory()
		{
			return _contact != null;
		}

		private void EditHistory()
		{
			var selectedHistory = _history.CurrentItem as ContactHistoryViewModel;
			if (selectedHistory == null) return;
			// The editor works on a new ContactHistory built from the selected entry.
			// SaveContactHistory later puts it into the contact by matching ContactHistoryId.
			AddEditHistory(new ContactHistory(selectedHistory.History));
		}

		private bool CanEditHistory()
		{
			return _history.CurrentItem != null;
		}

		private void OnDeleteCommand()
		{
			// DeleteHistory runs only when the callback reports true, and it reads the selection
			// again at that moment.
			_confirmationController.Show("Delete confirmation", "Are you sure you want to delete selected history?",
				result => { if (result) DeleteHistory(); });
		}

		private void DeleteHistory()
		{
			var selectedHistory = _history.CurrentItem as ContactHistoryViewModel;
			if (selectedHistory == null) return;
			// The entry is deleted from the repository first, then from the contact's list and
			// from the view. The commands are then re-queried because the current item has
			// changed.
			_repository.DeleteHistory(selectedHistory.History);
			_contact.History.Remove(selectedHistory.History);
			_history.Remove(_history.CurrentItem);
			_editCommand.RaiseCanExecuteChanged();
			_deleteCommand.RaiseCanExecuteChanged();
		}

		private bool CanDeleteHistory()
		{
			return _history.CurrentItem != null;
		}

		private void AddEditHistory(ContactHistory contactHistory)
		{
			// The override name must match the editor's constructor parameter "contactHistory".
			var parameter = new ParameterOverride("contactHistory", contactHistory);
			var editContactHistoryViewModel = _container.Resolve<EditContactHistoryViewModel>(parameter);
			_eventAggregator.GetEvent<EditContactHistoryEvent>().Publish(editContactHistoryViewModel);
		}
	}
}
