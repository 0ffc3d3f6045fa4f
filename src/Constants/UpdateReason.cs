
/*
 * Extends the inherited update-reason constants with further integer reason codes and a string
 * item key.
 */
namespace ObriVan.Constants
{
    public class UpdateReason : DtmIntegration.Constants.UpdateReason
    {
        public const int UpdateReasonLoadLayout = 130;

        public const int UpdateReasonUpdateViewData = 100;

        public const int UpdateReasonConnect = 101;

        public const int UpdateReasonDisConnect = 102;


        public const string ItemKeySetValue = "SetValue::";
    }
}
