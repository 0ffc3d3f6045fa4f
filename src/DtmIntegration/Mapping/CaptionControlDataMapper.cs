/*
 * Builds a caption control view model from its parsed XML description. Shared layout attributes
 * are copied first, then an optional size element replaces height and width.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;

using ObriVan.DtmIntegration.XmlEntities;

namespace ObriVan.DtmIntegration.Mapping
{
	internal class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
	{
		#region public methods

		public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
		{
			CaptionControlViewModel result = new CaptionControlViewModel();

			MapLayoutAttributes(result, fdtCaptionControlInfo);

			// Without an OverwriteSize element, height and width keep the view model's defaults.
			if (fdtCaptionControlInfo.OverwriteSize != null)
			{
				result.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
				result.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
			}

			return result;
		}

		#endregion
	}
}
