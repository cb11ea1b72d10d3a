using System.Collections.Generic;
using System.Linq;
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.DataAccess {
	/// <summary>
	///   Handles storing and retrieving our contacts without a database for demonstration purposes
	/// </summary>
	public class MockRepository : IRepository {
		/// <summary>
		/// Stands in for the database; its contents last only as long as this instance.
		/// </summary>
		private List<Contact> _contactList;

		public MockRepository() {
			CreateDatabaseIfItDoesntExist();
		}

		/// <summary>
		///   Make sure we have a database to work with
		/// </summary>
		public void CreateDatabaseIfItDoesntExist() {
			// The null check makes a second call keep existing data rather than reseed it.
			if (_contactList == null) {
				_contactList = new List<Contact>();

				//Add a sample record
				_contactList.Add(new Contact { ContactId = 1, Name = "John Smith", Address = "123 Main Street", Email = "john.smith@mail.example", Phone = "(555) 010-0100"});

				//Add sample history track
				_contactList[0].History.Add(new ContactHistory { ContactHistoryId = 1, ContactType = "Phone", Note = "Called John at home" });

				// Seed ids are set by hand; new contacts continue from the highest, so the next
				// one gets 3.
				_contactList.Add(new Contact { ContactId = 2, Name = "Jane Doe", Address = "467 Maple Avenue", Email = "jdoe@mail.example", Phone = "(555) 010-0175" });
			}
		}

		/// <summary>
		///   Delete a history item from storage
		/// </summary>
		/// <param name="history"> </param>
		public void DeleteHistory(ContactHistory history) {
			foreach (var contact in _contactList) {
				// Matches by id rather than reference, since callers may pass a copy; only the
				// first contact holding that id is changed.
				var found = contact.History.Find(x => x.ContactHistoryId == history.ContactHistoryId);
				if (found != null) {
					contact.History.Remove(found);
					break;
				}
			}
		}

		/// <summary>
		///   Delete a contact by primary key
		/// </summary>
		/// <param name="primaryKey"> </param>
		public void DeleteContact(long primaryKey) {
			// The ToList snapshot allows removal during the loop; every contact with a matching id
			// goes, and none if nothing matches.
			foreach (var item in _contactList.ToList()) {
				if (item.ContactId == primaryKey) {
					_contactList.Remove(item);
				}
			}
		}

		/// <summary>
		///   Save the contact and the associated history items
		/// </summary>
		/// <param name="contact"> </param>
		public void SaveContact(Contact contact) {
			// Id 0 marks a new contact. An unknown nonzero id is neither added nor replaced, yet
			// its history still gets ids below.
			if (contact.ContactId == 0)
            {
				contact.ContactId = GetNextContactId();
				_contactList.Add(contact);
			}
            else
            {
				var index = _contactList.FindIndex(x => x.ContactId == contact.ContactId);
				if (index != -1) {
					_contactList[index] = contact;
				}
			}

			// Runs after the contact is stored, so each new id counts the ones just assigned:
			// existing max 1 gives 2, then 3.
			foreach (var history in contact.History) {
				if (history.ContactHistoryId == 0) {
					history.ContactHistoryId = GetNextContactHistoryId();
				}
			}
		}

		/// <summary>
		///   Load an entire contact and the child collection by primary key
		/// </summary>
		/// <param name="primaryKey"> </param>
		/// <returns> </returns>
		public Contact LoadContact(long primaryKey) {
			return _contactList.FirstOrDefault(o => o.ContactId == primaryKey);
		}

		/// <summary>
		///   Load the names in a light weight class for easier performance
		/// </summary>
		/// <returns> </returns>
		public List<ContactName> LoadContactNames() {
			IEnumerable<ContactName> result = from contact in _contactList
			                                  select
				                                  new ContactName {
					                                  ContactId = contact.ContactId,
					                                  Name = contact.Name
				                                  };

			return result.ToList();
		}

		/// <summary>
		///   Mimic an auto incrementing primary key
		/// </summary>
		/// <returns> </returns>
		private int GetNextContactId() {
			// An empty list gives 1; otherwise max plus one, so a deleted top id is handed out
			// again.
			return _contactList.Count == 0 ? 1 : _contactList.Max(x => x.ContactId) + 1;
		}

		/// <summary>
		///   Mimic an auto incrementing child primary key
		/// </summary>
		/// <returns> </returns>
		private int GetNextContactHistoryId() {
			// Contacts with no history are skipped because Max throws on an empty sequence; with
			// no history anywhere the next id is 1.
			var max = _contactList.Aggregate(0,
			                                 (currentMax, contact) =>
			                                 contact.History.Count == 0
				                                 ? currentMax
				                                 : System.Math.Max(currentMax, contact.History.Max(x => x.ContactHistoryId)));

			return max + 1;
		}
	}
}
