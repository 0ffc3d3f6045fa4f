/*
 * Holds the string identifier by which the monitoring view is recognized.
 */
namespace ObriVan.Constants
{
	public class ViewIdentifier
	{
		public const string MonitoringView = "TAG_MON";
	}
}
