namespace ObriVan.DtmIntegration
{
    /// <summary>
    /// Ids of the texts this UI shows itself. Where DefaultStrings has the text, the id is its
    /// one; the others follow the last DefaultStrings id and are answered by the driver.
    /// </summary>
    public class TextId
    {
        public const int Ok = DefaultStrings.BTN_TEXT_OK;
        public const int Cancel = DefaultStrings.BTN_TEXT_CANCEL;
        public const int Apply = DefaultStrings.BTN_TEXT_APPLY;
        public const int Revert = DefaultStrings.BTN_TEXT_DISCARD;
        public const int DataSourceDevice = DefaultStrings.SB_TEXT_DEVICE;
        public const int DataSourceCache = DefaultStrings.SB_TEXT_DATASET;
        public const int DeviceDisconnected = DefaultStrings.SB_TEXT_DISCONNECTED;
        public const int Help = 47;
        public const int NotAppliedWithoutPendingAction = 48;
        public const int NotAppliedWithPendingAction = 49;
        public const int Applied = 50;
        public const int Processed = 51;
    }
}
