/*
 * Carries the contact that the details view model has just loaded, or null when no contact is
 * selected.
 */
using System;
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public class ContactChangedEventArgs : EventArgs
	{
		private readonly Contact _contact;

		public ContactChangedEventArgs(Contact contact)
		{
			_contact = contact;
		}

		public Contact Contact
		{
			get { return _contact; }
		}
	}
}
