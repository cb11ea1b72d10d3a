/*
 * Exposes history as a collection view with add, edit and delete commands; the history editor's
 * save hands its entry to SaveContactHistory.
 */
using System.ComponentModel;
using System.Windows.Input;
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.ViewModels
{
	public interface IContactHistoryListViewModel
	{
		void SaveContactHistory(ContactHistory contactHistory);
		ICollectionView History { get; }
		ICommand AddCommand { get; }
		ICommand EditCommand { get; }
		ICommand DeleteCommand { get; }
	}
}
