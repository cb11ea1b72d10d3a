using System;
using System.Collections.Generic;
using TortaliaSoftware.NetDataAccessLayer.Attributes;

namespace TortaliaSoftware.ContactsModule.Models {
	/// <summary>
	///   Keep a history of all changes to a contact's details
	/// </summary>
	public class ContactHistory {
		/// <summary>
		/// The first entry is the default type for new history items, so reordering changes that
		/// default.
		/// </summary>
		private static readonly string[] _contactTypes = new[] {"Email", "Phone"};
		public static IEnumerable<string> ContactTypes { get { return _contactTypes; } }

		/// <summary>
		///   Reference back to our parent contact
		/// </summary>
		[ParentObject("ContactId")]
		public Contact Contact { get; set; }

		/// <summary>
		///   Auto incrementing primary key that represents the contact history ID
		/// </summary>
		public int ContactHistoryId { get; set; }

		/// <summary>
		///   Date and time the history item was tracked
		/// </summary>
		public DateTime UpdateDate { get; set; }

		/// <summary>
		///   Email, Phone, etc.
		/// </summary>
		public string ContactType { get; set; }

		/// <summary>
		///   Changes made
		/// </summary>
		public string Note { get; set; }

    /// <summary>
    /// Create a blank contact history
    /// </summary>
    public ContactHistory()
    {
    }
		/// <summary>
		///   Create a contact history and assign to the parent contact
		/// </summary>
		/// <param name="contact"> </param>
		public ContactHistory(Contact contact) {
			// Local time, not UTC. The parameterless constructor leaves UpdateDate at
			// DateTime.MinValue and ContactType null.
			UpdateDate = DateTime.Now;
			ContactType = _contactTypes[0];
			Contact = contact;
		}

		/// <summary>
		///   Create a copy of another contact history item
		/// </summary>
		/// <param name="other"> </param>
		public ContactHistory(ContactHistory other) {
			// The parent Contact reference is shared, not copied.
			Contact = other.Contact;
			ContactHistoryId = other.ContactHistoryId;
			UpdateDate = other.UpdateDate;
			ContactType = other.ContactType;
			Note = other.Note;
		}



		/// <summary>
		///   Validate the note
		/// </summary>
		/// <returns> </returns>
		public Tuple<bool, string> ValidateNote() {
			// Null and empty both fail, whitespace-only passes. Item2 is null when valid.
			if (String.IsNullOrEmpty(Note)) {
				return new Tuple<bool, string>(false, "Note is required");
			}
			return new Tuple<bool, string>(true, null);
		}
	}
}
