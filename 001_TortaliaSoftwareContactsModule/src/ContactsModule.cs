/*
 * Wires the contacts feature into a Prism shell. Initialize registers the repository, the
 * confirmation prompt and three view models as shared container instances. It then resolves the
 * two edit controllers, whose constructors subscribe to the edit events. Last, it attaches view
 * factories to named regions.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using TortaliaSoftware.ContactsModule.Controllers;
using TortaliaSoftware.ContactsModule.DataAccess;
using TortaliaSoftware.ContactsModule.ViewModels;
using TortaliaSoftware.ContactsModule.Views;

namespace TortaliaSoftware.ContactsModule {
	public sealed class ContactsModule : IModule {
		private readonly IRegionManager _regionManager;
		private readonly IUnityContainer _container;
		/// <summary>
		/// Each controller subscribes to its edit event when constructed, so resolving it is what
		/// connects publishing that event to opening a dialog.
		/// </summary>
		private EditContactDetailsController _editContactDetailsController;
		private EditContactHistoryController _editContactHistoryController;

		public ContactsModule(IUnityContainer container, IRegionManager regionManager) 
      {
			_container = container;
			_regionManager = regionManager;
		}

		/// <summary>
		///   Call the necessary inits and register our views with regions
		/// </summary>
		public void Initialize() {
      // ContainerControlledLifetimeManager gives one shared instance per container, so every
      // resolve of IRepository returns the same Repository.
      _container.RegisterType<IRepository, Repository>(new ContainerControlledLifetimeManager());
      _container.RegisterType<IConfirmationController, ConfirmationController>(new ContainerControlledLifetimeManager());

      _container.RegisterType<IContactsViewModel, ContactsViewModel>(new ContainerControlledLifetimeManager());
      _container.RegisterType<IContactDetailsViewModel, ContactDetailsViewModel>(new ContainerControlledLifetimeManager());
      _container.RegisterType<IContactHistoryListViewModel, ContactHistoryListViewModel>(new ContainerControlledLifetimeManager());

      // Done after the registrations so that any resolve needing those interfaces finds them.
      _editContactDetailsController = _container.Resolve<EditContactDetailsController>();
      _editContactHistoryController = _container.Resolve<EditContactHistoryController>();

      // The lambdas defer creation until the region requests content, so each view is resolved
      // from the container only then.
      _regionManager.RegisterViewWithRegion("ContactsRegion", () => _container.Resolve<ContactsView>());
      _regionManager.RegisterViewWithRegion("ContactDetailsRegion", () => _container.Resolve<ContactDetailsView>());
      _regionManager.RegisterViewWithRegion("ContactHistoryRegion", () => _container.Resolve<ContactHistoryView>());
		}
    }
}
