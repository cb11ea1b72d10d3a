// Stands in for the Prism shell that hosts the contacts module: it does the host's part, creating
// the container, the event aggregator and the region manager, initializing the module and showing
// a window with the module's three regions.
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace TortaliaSoftware.ContactsModule.Example
{
	public static class Program
	{
		[STAThread]
		public static void Main()
		{
			var container = new UnityContainer();
			var regionManager = new RegionManager();
			container.RegisterInstance<IEventAggregator>(new EventAggregator());
			container.RegisterInstance<IRegionManager>(regionManager);
			container.Resolve<ContactsModule>().Initialize();

			// The list first, then the details and history views that follow its selection
			var contacts = new ContentControl { Content = regionManager.CreateView("ContactsRegion"), Width = 250 };
			var details = new ContentControl { Content = regionManager.CreateView("ContactDetailsRegion") };
			var history = new ContentControl { Content = regionManager.CreateView("ContactHistoryRegion") };
			DockPanel.SetDock(contacts, Dock.Left);
			DockPanel.SetDock(details, Dock.Top);

			var window = new Window { Title = "Contacts", Width = 800, Height = 500, Content = new DockPanel { Children = { contacts, details, history } } };
			new Application().Run(window);
		}
	}
}
