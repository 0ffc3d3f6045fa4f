/*
 * Turns a parsed generic view layout into its view model. Scalar settings are copied, the layout
 * manager name is parsed into the LayoutManager enumeration, and the contained controls are then
 * mapped with the application area data.
 */
using System;

using Jigfdt.Fdt100;

using MmSoftware.DtmManager.DtmUi.ViewModel;

using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
	internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
	{
		#region constructors

		public GenericApplicationViewMapper(ViewModelMapper viewModelMapper)
			: base(viewModelMapper)
		{
		}

		#endregion

		#region public methods

		public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
		{
			// Enum.Parse here is case-sensitive. It throws if the layout manager text is null or
			// names no member, so a bad layout stops creation.
			GenericApplicationViewViewModel result = new GenericApplicationViewViewModel
			{
				ApplicationViewId = layoutInfo.ViewId,
				AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
				HelpContextId = layoutInfo.HelpContextId,
				Label = layoutInfo.Label,
				LayoutManager = (LayoutManager)Enum.Parse(typeof(LayoutManager), layoutInfo.LayoutManager),
				VerticalDivider = layoutInfo.VerticalDivider
			};

			MapFdtControls(result, layoutInfo, applicationAreaInfo);

			return result;
		}

		#endregion
	}
}
