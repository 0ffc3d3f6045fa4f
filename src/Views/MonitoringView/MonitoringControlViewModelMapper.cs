/*
 * Maps a monitoring control's XML layout into its view model. It later copies runtime control data
 * into that model, adding the modified flag and value to the base mapping.
 */
using MmSoftware.DtmManager.DtmUi.ViewModel;

using ObriVan.DtmIntegration.XmlEntities;
using ObriVan.DtmIntegration.Mapping;

namespace ObriVan.Views.MonitoringView
{
	public class MonitoringControlViewModelMapper : ViewModelControlMapper<MonitoringControlXmlEntity, ControlDataInfo, MonitoringControlViewModel>
	{
		#region public methods

		public override MonitoringControlViewModel CreateViewModel(MonitoringControlXmlEntity layoutInfo)
		{
			MonitoringControlViewModel result = new MonitoringControlViewModel();
			MapLayoutAttributes(result, layoutInfo);
			return result;
		}

		public override void MapControlData(ControlDataInfo controlDataInfo, MonitoringControlViewModel controlViewModel)
		{
			base.MapControlData(controlDataInfo, controlViewModel);

			// Modified is copied only when marked specified, so an omitted flag keeps the previous
			// state.
			if (controlDataInfo.ModifiedSpecified)
				controlViewModel.Modified = controlDataInfo.Modified;

			// Value is copied every time, even when it is absent.
			controlViewModel.Value = controlDataInfo.Value;
		}

		#endregion
	}
}
