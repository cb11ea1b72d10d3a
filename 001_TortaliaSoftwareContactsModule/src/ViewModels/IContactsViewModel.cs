/*
 * Exposes the contact list as a collection view with add, edit and delete commands, and raises
 * ContactSelected and EditContactDetailsRequested; the contact editor's save calls
 * ReloadContactsList with the saved id.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public interface IContactsViewModel
	{
		event EventHandler<ContactSelectedEventArgs> ContactSelected;
		event EventHandler EditContactDetailsRequested;
		void ReloadContactsList(long selectedContactId);
		ICollectionView Contacts { get; }
		ICommand AddContactCommand { get; }
		ICommand EditContactCommand { get; }
		ICommand DeleteContactCommand { get; }
	}
}
