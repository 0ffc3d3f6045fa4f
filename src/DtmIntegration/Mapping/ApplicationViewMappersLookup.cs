/*
 * Keeps one view data mapper per layout-info type and returns the mapper for an exact layout type,
 * or null when none was registered.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;
using ObriVan.DtmIntegration.XmlEntities;
using System;
using System.Collections.Generic;

namespace ObriVan.DtmIntegration.Mapping
{
    /// <summary>
    /// A collection for the different view mappers. Entrypoint for the ViewModels / Views
    /// </summary>
    public class ApplicationViewMappersLookup
    {
        private readonly Dictionary<Type, IApplicationViewDataMapper> _mappers;

        public ApplicationViewMappersLookup()
        {
            _mappers = new Dictionary<Type, IApplicationViewDataMapper>();
        }

        public void AddApplicationViewMapper<TLayoutInfo, TViewModel>(
            ApplicationViewDataMapper<TLayoutInfo, TViewModel> mapper) 
            where TLayoutInfo : ViewLayoutInfo
            where TViewModel : ApplicationViewBaseViewModel
        {
            // Registering the same layout type twice throws, since Dictionary.Add rejects
            // duplicate keys.
            _mappers.Add(typeof(TLayoutInfo), mapper);
        }

        /// <summary>
        /// Matching is by exact Type, so a subclass of a registered layout type gets null.
        /// </summary>
        public IApplicationViewDataMapper GetByLayoutType(Type layoutType)
        {
            if (_mappers.ContainsKey(layoutType))
            {
                return _mappers[layoutType];
            }

            return null;
        }
    }
}
