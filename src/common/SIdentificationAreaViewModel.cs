using System.Xml;

using MmSoftware.DtmManager.DtmUi.ViewModel;
namespace ObriVan.common
{
    public class SIdentificationAreaViewModel : IdentificationAreaViewModel
    {
        private string deviceImagePath;
        private string companyImagePath;
        private string identityValue;

        public string IdentityValue
        {
            get { return identityValue; }
            set
            {
                SetProperty(ref identityValue, value, PropertyNames.IDENTITY_VALUE);
                SetCompanyImagePath();
            }
        }

        /// <summary>
        /// Expects IdentityValue to be XML with an /Identity/DeviceInfo element; the logo path is
        /// taken from its CompanyLogo attribute, and cleared when there is none. Invalid XML makes
        /// LoadXml throw out of the IdentityValue setter.
        /// </summary>
        private void SetCompanyImagePath()
        {
            XmlDocument identityDocument = new XmlDocument();
            // No resolver, so external entities and DTDs in the identity XML are not fetched.
            identityDocument.XmlResolver = null;
            identityDocument.LoadXml(IdentityValue);
            XmlNode deviceInfoNode = identityDocument.SelectSingleNode("/Identity/DeviceInfo");
            if (deviceInfoNode.Attributes["CompanyLogo"] != null)
            {
                CompanyImagePath = deviceInfoNode.Attributes["CompanyLogo"].Value;
            }
            else
            {
                CompanyImagePath = null;
            }
        }

        public string DeviceImagePath
        {
            get { return deviceImagePath; }
            set { deviceImagePath = value; }
        }

        public string CompanyImagePath
        {
            get { return companyImagePath; }
            set { companyImagePath = value; }
        }

        public static class PropertyNames
        {
            public const string IDENTITY_VALUE = "IdentityValue";
        }
    }
}
