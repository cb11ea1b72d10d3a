/*
 * Tests the contact and history editors and the details view model against MockRepository and two
 * hand-written fakes. ContactsList records the id given to ReloadContactsList and lets a test
 * raise its selection and edit-request events directly; HistoryList records the entry given to
 * SaveContactHistory. The editor tests check that an empty required field blocks SaveCommand, that
 * filling it raises CanExecuteChanged, and what saving hands on. The details test follows one
 * selection through display, editing and saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.Events;
using TortaliaSoftware.ContactsModule.Models;
using TortaliaSoftware.ContactsModule.ViewModels;
using Unity;
using Xunit;

namespace TortaliaSoftware.ContactsModule.Tests
{
	/// <summary>
	/// The list view models wrap a ListCollectionView, which does not load here, so the editors
	/// talk to these recorders instead.
	/// </summary>
	public class EditorTests
	{
		private sealed class ContactsList : IContactsViewModel
		{
			/// <summary>
			/// Null until an editor saves; after that, the id the editor asked the list to reload
			/// with.
			/// </summary>
			public long? ReloadedContactId;
			public event EventHandler<ContactSelectedEventArgs> ContactSelected = delegate { };
			public event EventHandler EditContactDetailsRequested = delegate { };
			/// <summary>
			/// These raise the events directly, in place of a selection and an edit request in a
			/// real list.
			/// </summary>
			public void Select(long id) { ContactSelected(this, new ContactSelectedEventArgs(id)); }
			public void RequestEdit() { EditContactDetailsRequested(this, EventArgs.Empty); }
			public void ReloadContactsList(long selectedContactId) { ReloadedContactId = selectedContactId; }
			public ICollectionView Contacts { get { return null; } }
			public ICommand AddContactCommand { get { return null; } }
			public ICommand EditContactCommand { get { return null; } }
			public ICommand DeleteContactCommand { get { return null; } }
		}

		private sealed class HistoryList : IContactHistoryListViewModel
		{
			public ContactHistory Saved;
			public void SaveContactHistory(ContactHistory contactHistory) { Saved = contactHistory; }
			public ICollectionView History { get { return null; } }
			public ICommand AddCommand { get { return null; } }
			public ICommand EditCommand { get { return null; } }
			public ICommand DeleteCommand { get { return null; } }
		}

		[Fact]
		public void NewContactNeedsANameBeforeItIsSavedAndSelected()
		{
			var repository = new MockRepository();
			var contacts = new ContactsList();
			var editor = new EditContactDetailsViewModel(repository, contacts, new Contact());
			bool changed = false;
			// Recorded so the test can see that setting Name raised CanExecuteChanged.
			editor.SaveCommand.CanExecuteChanged += (sender, e) => changed = true;

			Assert.Equal("Name is required", editor["Name"]);
			Assert.False(editor.SaveCommand.CanExecute(null));
			editor.Name = "Mary Major";
			Assert.True(changed);
			Assert.Null(editor["Name"]);
			editor.SaveCommand.Execute(null);

			// MockRepository seeds contacts 1 and 2, so the new contact is stored as 3, which is
			// the id passed on to ReloadContactsList.
			Assert.Equal(3, contacts.ReloadedContactId);
			Assert.Equal("Mary Major", repository.LoadContact(3).Name);
		}

		[Fact]
		public void SelectedContactIsShownAndEditedThroughACopy()
		{
			var repository = new MockRepository();
			var contacts = new ContactsList();
			var container = new UnityContainer();
			container.RegisterInstance<IRepository>(repository);
			container.RegisterInstance<IContactsViewModel>(contacts);
			var eventAggregator = new EventAggregator();
			EditContactDetailsViewModel editor = null;
			// On RequestEdit the details view model publishes its editor through
			// EditContactDetailsEvent, and this subscriber captures it.
			eventAggregator.GetEvent<EditContactDetailsEvent>().Subscribe(x => editor = x, true);
			var details = new ContactDetailsViewModel(container, repository, eventAggregator, contacts);
			Contact shown = null;
			details.ContactChanged += (sender, e) => shown = e.Contact;

			// Id 1 is MockRepository's seeded John Smith; ContactChanged hands over the loaded
			// contact together with its history.
			contacts.Select(1);
			Assert.Equal("John Smith", details.Name);
			Assert.Equal("123 Main Street", details.Address);
			Assert.Equal("(555) 010-0100", details.Phone);
			Assert.Equal("Called John at home", shown.History[0].Note);

			contacts.RequestEdit();
			// details.Name stays unchanged below, so the editor works on a copy until it saves.
			editor.Name = "";
			Assert.Equal("Name is required", editor["Name"]);
			Assert.Equal("John Smith", details.Name);
			editor.Name = "John Q. Smith";
			// Saving writes the new name to contact 1 and leaves its history in place.
			editor.SaveCommand.Execute(null);
			Assert.Equal(1, contacts.ReloadedContactId);
			Assert.Equal("John Q. Smith", repository.LoadContact(1).Name);
			Assert.Equal("Called John at home", repository.LoadContact(1).History[0].Note);
		}

		[Fact]
		public void HistoryEntryStartsAsEmailAndNeedsANote()
		{
			var list = new HistoryList();
			// The editor works on this very instance, which Assert.Same checks after saving.
			var history = new ContactHistory(new Contact());
			var editor = new EditContactHistoryViewModel(list, history);
			bool changed = false;
			editor.SaveCommand.CanExecuteChanged += (sender, e) => changed = true;

			Assert.Equal(new[] { "Email", "Phone" }, editor.ContactTypes);
			Assert.Equal("Email", editor.ContactType);
			Assert.Equal("Note is required", editor["Note"]);
			Assert.False(editor.SaveCommand.CanExecute(null));
			editor.Note = "Sent the offer";
			Assert.True(changed);
			Assert.Null(editor["Note"]);
			editor.SaveCommand.Execute(null);
			Assert.Same(history, list.Saved);
		}
	}
}
