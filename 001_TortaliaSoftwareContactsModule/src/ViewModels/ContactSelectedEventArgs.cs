/*
 * Carries the id of the contact now current in the contacts list, or null when no contact is
 * current.
 */
using System;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public class ContactSelectedEventArgs : EventArgs
	{
		private readonly long? _contactId;

		public ContactSelectedEventArgs(long? contactId)
		{
			_contactId = contactId;
		}

		public long? ContactId
		{
			get { return _contactId; }
		}
	}
}
