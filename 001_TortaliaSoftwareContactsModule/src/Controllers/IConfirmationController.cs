using System;

namespace TortaliaSoftware.ContactsModule.Controllers
{
	public interface IConfirmationController
	{
		/// <summary>
		/// Ask the user to confirm; the callback is told whether the answer was Yes
		/// </summary>
		void Show(string title, string message, Action<bool> callback);
	}
}
