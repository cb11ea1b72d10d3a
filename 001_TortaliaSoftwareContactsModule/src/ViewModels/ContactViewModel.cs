/*
 * Wraps a ContactName record for display in the contacts list, exposing its id and name as
 * read-only properties.
 */
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public sealed class ContactViewModel
	{
		private readonly ContactName _contactName;

		public ContactViewModel(ContactName contactName)
		{
			_contactName = contactName;
		}

		public long ContactId
		{
			get { return _contactName.ContactId; }
		}

		public string ContactName
		{
			get { return _contactName.Name; }
		}
	}
}
