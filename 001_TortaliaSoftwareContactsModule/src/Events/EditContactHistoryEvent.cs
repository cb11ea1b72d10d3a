/*
 * Prism event carrying the view model that EditContactHistoryController shows in its dialog.
 */
using TortaliaSoftware.ContactsModule.ViewModels;
using Microsoft.Practices.Prism.Events;

namespace TortaliaSoftware.ContactsModule.Events {
    public sealed class EditContactHistoryEvent : CompositePresentationEvent<EditContactHistoryViewModel> {}
}
