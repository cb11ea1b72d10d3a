using System;
using System.Collections.Generic;
using TortaliaSoftware.NetDataAccessLayer.Attributes;

namespace TortaliaSoftware.ContactsModule.Models {
	/// <summary>
	///   Stores the information for a contact
	/// </summary>
	public class Contact {
		/// <summary>
		///   Auto incrementing primary key that represents the contact ID
		/// </summary>
		public int ContactId { get; set; }

		/// <summary>
		///   First and last name
		/// </summary>
		public string Name { get; set; }


		/// <summary>
		///   Street address
		/// </summary>
		public string Address { get; set; }

		/// <summary>
		///   Gets or sets the city.
		/// </summary>
		/// <value> The city. </value>
		public string City { get; set; }

		/// <summary>
		///   Gets or sets the state.
		/// </summary>
		/// <value> The state. </value>
		public string State { get; set; }

		/// <summary>
		///   Gets or sets the postal code.
		/// </summary>
		/// <value> The postal code. </value>
		public string PostalCode { get; set; }

		/// <summary>
		///   Gets or sets the country.
		/// </summary>
		/// <value> The country. </value>
		public string Country { get; set; }

		/// <summary>
		///   Email address
		/// </summary>
		public string Email { get; set; }

		/// <summary>
		///   The primary phone contact
		/// </summary>
		public string Phone { get; set; }

		/// <summary>
		///   Create an empty contact
		/// </summary>
		public Contact() { History = new List<ContactHistory>(); }

		/// <summary>
		///   Create a copy of another contact
		/// </summary>
		/// <param name="other"> </param>
		public Contact(Contact other) {
			// Copies each field by hand; a new property must be added here too or copies will drop
			// it.
			ContactId = other.ContactId;
			Name = other.Name;
			Address = other.Address;
			City = other.City;
			State = other.State;
			PostalCode = other.PostalCode;
			Country = other.Country;
			Email = other.Email;
			Phone = other.Phone;
			// A new list holding the same ContactHistory items: adding or removing in the copy
			// leaves the original alone, editing an item changes both.
			History = new List<ContactHistory>(other.History);
		}

		/// <summary>
		///   List of all changes to this contact
		/// </summary>
		[ChildObject("ContactId")]
		public List<ContactHistory> History { get; set; }

		/// <summary>
		///   Contact is required
		/// </summary>
		/// <returns> </returns>
		public Tuple<bool, string> ValidateName() {
			// Null and empty both fail, whitespace-only passes. Item2 is null when valid.
			if (String.IsNullOrEmpty(Name)) {
				return new Tuple<bool, string>(false, "Name is required");
			}
			return new Tuple<bool, string>(true, null);
		}
	}
}
