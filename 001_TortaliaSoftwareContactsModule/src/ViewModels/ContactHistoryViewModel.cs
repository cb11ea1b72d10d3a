using System;
using TortaliaSoftware.ContactsModule.Models;

namespace TortaliaSoftware.ContactsModule.ViewModels {
	/// <summary>
	///   Wrap Contact History class for display in the UI
	/// </summary>
	public sealed class ContactHistoryViewModel {
		/// <summary>
		/// Underlying model
		/// </summary>
		private readonly ContactHistory _history;

		/// <summary>
		///   Contact History ViewModel is created from a view
		/// </summary>
		/// <param name="history"> </param>
		public ContactHistoryViewModel(ContactHistory history) {
			// Wraps without copying, so later changes to the model show through these read-only
			// properties.
			_history = history;
		}

    /// <summary>
    /// Get the ContactHistory class
    /// </summary>
    public ContactHistory History
    {
      get
      {
        return _history;
      }
    }

	  /// <summary>
	  /// Widened from the model's int id to long, the key type the repository takes.
	  /// </summary>
	  public long ContactHistoryId {
			get { return _history.ContactHistoryId; }
		}

		public DateTime UpdateDate {
			get { return _history.UpdateDate; }
		}

		public string ContactType {
			get { return _history.ContactType; }
		}

		public string Note {
			get { return _history.Note; }
		}
	}
}
