// Stand-in for Prism 4's regions: the region manager keeps each region's view factory, and the
// host creates the view from it.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, Func<object>> _viewFactories = new Dictionary<string, Func<object>>();

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            _viewFactories[regionName] = getContentDelegate;
            return this;
        }

        /// <summary>
        /// Create the view registered with the region
        /// </summary>
        public object CreateView(string regionName)
        {
            return _viewFactories[regionName]();
        }
    }
}
