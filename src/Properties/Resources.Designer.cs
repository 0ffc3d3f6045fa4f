namespace ObriVan.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ObriVan.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseButton {
            get {
                object obj = ResourceManager.GetObject("CloseButton", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Communiaction_Error {
            get {
                return ResourceManager.GetString("Communiaction_Error", resourceCulture);
            }
        }
        
        internal static string Info_ClickToStartMonitoring {
            get {
                return ResourceManager.GetString("Info_ClickToStartMonitoring", resourceCulture);
            }
        }
        
        internal static string Info_ClickToStopMonitoring {
            get {
                return ResourceManager.GetString("Info_ClickToStopMonitoring", resourceCulture);
            }
        }
        
        internal static string Message_CommunicationError {
            get {
                return ResourceManager.GetString("Message_CommunicationError", resourceCulture);
            }
        }
        
        internal static string Message_DeviceOfflineMonitoringNotPossible {
            get {
                return ResourceManager.GetString("Message_DeviceOfflineMonitoringNotPossible", resourceCulture);
            }
        }
        
        internal static string Message_MaximumParametersReached {
            get {
                return ResourceManager.GetString("Message_MaximumParametersReached", resourceCulture);
            }
        }
        
        internal static string Message_NoParametersSelected {
            get {
                return ResourceManager.GetString("Message_NoParametersSelected", resourceCulture);
            }
        }
        
        internal static string Message_OnlineIsModified {
            get {
                return ResourceManager.GetString("Message_OnlineIsModified", resourceCulture);
            }
        }
        
        internal static string MonitoringControl_PboStartClick_Failed_to_Start {
            get {
                return ResourceManager.GetString("MonitoringControl_PboStartClick_Failed_to_Start", resourceCulture);
            }
        }
        
        internal static string MonitoringControl_ReadOnlineParameterEvent_DEVICE_NAME_TYPE {
            get {
                return ResourceManager.GetString("MonitoringControl_ReadOnlineParameterEvent_DEVICE_NAME_TYPE", resourceCulture);
            }
        }
        
        internal static string MonitoringControl_ReadOnlineParameterEvent_DEVICE_OFFLINE {
            get {
                return ResourceManager.GetString("MonitoringControl_ReadOnlineParameterEvent_DEVICE_OFFLINE", resourceCulture);
            }
        }
        
        internal static global::System.Drawing.Bitmap Parameter {
            get {
                object obj = ResourceManager.GetObject("Parameter", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap schneider {
            get {
                object obj = ResourceManager.GetObject("schneider", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Setting_DirtyPropertyXmlBuffer {
            get {
                return ResourceManager.GetString("Setting_DirtyPropertyXmlBuffer", resourceCulture);
            }
        }
        
        internal static string Title_Monitoring {
            get {
                return ResourceManager.GetString("Title_Monitoring", resourceCulture);
            }
        }
    }
}
