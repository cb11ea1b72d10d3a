using System.Collections.Generic;
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.DataAccess
{
	/// <summary>
	/// Stores and retrieves contacts and their history
	/// </summary>
	public interface IRepository
	{
		void DeleteHistory(ContactHistory history);
		void DeleteContact(long primaryKey);
		void SaveContact(Contact contact);
		Contact LoadContact(long primaryKey);
		List<ContactName> LoadContactNames();
	}
}
