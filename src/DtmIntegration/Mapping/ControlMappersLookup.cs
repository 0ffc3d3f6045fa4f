/*
 * Keeps control mappers in two indexes over the same mapper objects, one keyed by the layout info
 * type and one by the view model type. AddControlMapper fills both in one call. The getters return
 * null rather than throwing when a type is not registered.
 */
namespace ObriVan.DtmIntegration.Mapping
{
    using System;
    using System.Collections.Generic;
    using MmSoftware.DtmManager.DtmUi.ViewModel;
    using XmlEntities;

    public class ControlMappersLookup
    {
        private readonly Dictionary<Type, IViewModelControlMapper> _indexedByLayoutModelType =
            new Dictionary<Type, IViewModelControlMapper>();

        private readonly Dictionary<Type, IViewModelControlMapper> _indexedByViewModelType =
            new Dictionary<Type, IViewModelControlMapper>();

        public void AddControlMapper<TLayoutInfo, TControlInfo, TViewModel>(
            ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel> controlMapper)
            where TLayoutInfo : FdtControlInfo
            where TControlInfo : ControlDataInfo
            where TViewModel : ControlViewModel
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so each layout type and
            // each view model type can be registered only once. If the first Add succeeds and the
            // second throws, the layout index keeps an entry that the view model index lacks.
            _indexedByLayoutModelType.Add(typeof(TLayoutInfo), controlMapper);
            _indexedByViewModelType.Add(typeof(TViewModel), controlMapper);
        }

        public IViewModelControlMapper GetByLayoutType(Type layoutType)
        {
            // The lookup is by exact type, so a subclass of a registered type is not found.
            if (_indexedByLayoutModelType.ContainsKey(layoutType))
            {
                return _indexedByLayoutModelType[layoutType];
            }

            return null;
        }

        public IViewModelControlMapper GetByViewModelType(Type viewModelType)
        {
            if (_indexedByViewModelType.ContainsKey(viewModelType))
            {
                return _indexedByViewModelType[viewModelType];
            }

            return null;
        }
    }
}
