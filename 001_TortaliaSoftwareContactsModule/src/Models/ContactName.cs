using TortaliaSoftware.NetDataAccessLayer.Attributes;

namespace TortaliaSoftware.ContactsModule.Models {
	/// <summary>
	///   A light weight class to hold the name and primary key
	///   (We don't want to load an entire contact class just to display a list in a combobox for example)
	/// </summary>
	[IgnoreClass]
	public class ContactName {
		/// <summary>
		///   Auto incrementing primary key that represents the contact ID
		/// </summary>
		public int ContactId { get; set; }

		/// <summary>
		///   First and last name
		/// </summary>
		public string Name { get; set; }
	}
}
