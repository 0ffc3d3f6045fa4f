/*
 * Looks up user interface texts by numeric id through the DTM's NLS string service. It falls back
 * to built-in default strings when the service gives nothing usable.
 */
namespace ObriVan.DtmIntegration
{
    using System;
    using Jigfdt.Fdt100;
    using Interop.dtmMANAGERSatellite_01;

    using MmSoftware.DtmManager.DtmUi.ViewModel;

    public class TextResources
    {
        private readonly IPrivateActiveXCommunication _privateActiveXCommunication;
        private readonly IDTMBaseServices _dtmBaseServices;
        private readonly DefaultStrings _defaultStrings;
        private readonly ILogService _logService;

        public TextResources(IDtm dtm, ILogService logService)
        {
            if (dtm == null)
            {
                throw new ArgumentNullException("DTM");
            }

            // The DTM is probed for two interfaces, and either cast may yield null. TranslateText
            // prefers the private ActiveX interface when both are present.
            this._privateActiveXCommunication = dtm as IPrivateActiveXCommunication;
            this._dtmBaseServices = dtm as IDTMBaseServices;
            this._defaultStrings = new DefaultStrings();
            this._logService = logService;
        }

        public string TranslateText(int id)
        {
            string textId = string.Format("UI_TEXT_{0}", id);
            // For id 12 the key is UI_TEXT_12 and the sentinel is ##UI_TEXT_12. The sentinel marks
            // a lookup that produced no translation.
            string defaultResult = string.Format("##{0}", textId);
            string result = defaultResult;

            try
            {
                if (this._privateActiveXCommunication != null)
                {

                    result = this._privateActiveXCommunication.GetNLSString(textId);
                }
                else if (this._dtmBaseServices != null)
                {
                    result = this._dtmBaseServices.GetNLSString(textId);
                }
            }
            catch (Exception e)
            {
                // Errors from the service are logged and swallowed. The result stays the sentinel,
                // so the default strings are used.
                this._logService.LogMessage(LogLevel.Error, "TextResources.TranslateText", e.ToString());
            }

            // This is also reached when neither interface is available. Any other service result,
            // including null or empty, is returned as it is.
            if (result == defaultResult)
            {
                result = this._defaultStrings.GetString(id);
            }

            return result;
        }
    }
}
