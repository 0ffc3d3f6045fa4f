/*
 * Groups fixed integer codes: an update reason, driver lifecycle states and data-set states, each
 * enumeration member carrying an explicit value.
 */
namespace ObriVan.DtmIntegration
{
	public class Constants
	{
		public class UpdateReason
		{
			public const int DtmStatusChanged = 1;
		}

		public enum DtmState
		{
			/// <summary>
			/// Explicit values tie each member to its number, so reordering members does not change
			/// what a stored integer means.
			/// </summary>
			Up = 0,
			NewCreated = 1,
			NewEnabled = 2,
			ExistingCreated = 3,
			Running = 4,
			Configured = 5,
			GoingOffline = 6,
			Online = 7,
			GoingOnline = 8,
			Destroyed = 9,
			CommunicationSet = 10,
			Zombie = 11,
			Aborted = 12,
		}
		
		public enum DataSetState
		{
			Default = 0,
			ValidModified = 1,
			InvalidModified = 2,
			AllDataLoaded = 3,
		}
	}
}
