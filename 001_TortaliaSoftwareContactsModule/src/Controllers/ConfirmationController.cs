using System;
using System.Windows;

namespace TortaliaSoftware.ContactsModule.Controllers {
	public sealed class ConfirmationController : IConfirmationController {
		/// <summary>
		///   Show a Yes/No message box and tell the caller whether the Yes button was clicked
		/// </summary>
		/// <param name="title"> </param>
		/// <param name="message"> </param>
		/// <param name="callback"> </param>
		public void Show(string title, string message, Action<bool> callback) { 
			// The box blocks until answered, so the callback runs before Show returns; any answer
			// other than Yes reaches it as false.
			var result = MessageBox.Show(message, title, MessageBoxButton.YesNo, MessageBoxImage.Question);
			callback(result == MessageBoxResult.Yes);
		}
    }
}
