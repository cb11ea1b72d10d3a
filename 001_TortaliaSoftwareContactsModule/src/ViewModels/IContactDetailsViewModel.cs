/*
 * Read-only contact fields for display, with ContactChanged carrying the contact the list
 * selected.
 */
using System;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public interface IContactDetailsViewModel
	{
		event EventHandler<ContactChangedEventArgs> ContactChanged;
		string Name { get; }
		string Address { get; }
		string Email { get; }
		string Phone { get; }
	}
}
