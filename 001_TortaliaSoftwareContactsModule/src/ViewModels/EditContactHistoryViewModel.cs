/*
 * Edits one ContactHistory entry and hands it back to the history list view model for saving.
 * ContactType offers the choices listed in ContactHistory.ContactTypes. Note is validated through
 * ValidateNote, which both the IDataErrorInfo indexer and the save command's can-execute use.
 * Setters write into the held entry and raise a notice only when the value changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using TortaliaSoftware.ContactsModule.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public class EditContactHistoryViewModel : NotificationObject, IDataErrorInfo
	{
		private readonly IContactHistoryListViewModel _contactHistoryListViewModel;
		private readonly DelegateCommand _saveCommand;
		/// <summary>
		/// Changed in place by the setters and passed unchanged to SaveContactHistory.
		/// </summary>
		private readonly ContactHistory _contactHistory;

		public EditContactHistoryViewModel(IContactHistoryListViewModel contactHistoryListViewModel, ContactHistory contactHistory)
		{
			if (contactHistoryListViewModel == null) throw new ArgumentNullException("contactHistoryListViewModel");

			_contactHistoryListViewModel = contactHistoryListViewModel;
			_contactHistory = contactHistory;

			_saveCommand = new DelegateCommand(SaveHistory, CanSaveHistory);
		}

		public ICommand SaveCommand
		{
			get { return _saveCommand; }
		}

		public IEnumerable<string> ContactTypes
		{
			get { return ContactHistory.ContactTypes; }
		}

		public string ContactType
		{
			get { return _contactHistory.ContactType; }
			set
			{
				if (value != _contactHistory.ContactType)
				{
					_contactHistory.ContactType = value;
					RaisePropertyChanged(() => ContactType);
				}
			}
		}

		public string Note
		{
			get { return _contactHistory.Note; }
			set
			{
				if (value != _contactHistory.Note)
				{
					_contactHistory.Note = value;
					RaisePropertyChanged(() => Note);
					// Only Note affects CanSaveHistory, so only this setter re-queries the save
					// command.
					_saveCommand.RaiseCanExecuteChanged();
				}
			}
		}

		#region IDataErrorInfo implementation

		public string Error
		{
			get { return null; }
		}

		/// <summary>
		/// Only Note is validated; any other column reports no error.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				string errorMessage = null;

				switch (columnName)
				{
					case "Note":
						Tuple<bool, string> result = _contactHistory.ValidateNote();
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

		private void SaveHistory()
		{
			// The list view model merges the entry into its contact by id, saves the contact and
			// rebuilds the list.
			_contactHistoryListViewModel.SaveContactHistory(_contactHistory);
		}

		private bool CanSaveHistory()
		{
			return _contactHistory.ValidateNote().Item1;
		}
	}
}
