using System;
using System.Windows.Forms;
using System.Threading;

using Jigfdt.Fdt100;
using Interop.dtmMANAGERSatellite_01;

namespace ObriVan.FdtActiveX
{
	/// <summary>
	/// Base for driver-hosted controls; the driver calls Init to hand over its interface and
	/// PrepareToRelease before dropping the control.
	/// </summary>
	public class FdtActiveXImpl : UserControl, IDtmActiveXControl
	{
		private System.ComponentModel.IContainer _components = null;

		#region constructors

		/// <summary>
		/// The synchronization context is captured here, so this constructor must run on the UI
		/// thread that later release work is sent to.
		/// </summary>
		protected FdtActiveXImpl(string progId) : this()
		{
			ProgId = progId;
			SynchronizationContext = new WindowsFormsSynchronizationContext();
		}

		private FdtActiveXImpl()
		{
			InitializeComponent();
		}

		#endregion

		#region protected properties

		protected IDtm Dtm			{ get; private set; }
		protected string FunctionCall	{ get; private set; }
		protected string InvokeId	{ get; private set; }
		protected string ProgId		{ get; private set; }

		protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

		#endregion

		#region protected methods

		bool IDtmActiveXControl.Init(string invokeId, string functionCall, IDtm dtm)
		{
			// Rejects a missing driver or a function call that does not reference the expected
			// schema; a null functionCall throws here instead of returning false.
			if (dtm == null || functionCall.Contains("x-schema:DTMFunctionCallSchema.xml") == false)
				return false;

			Dtm = dtm;
			InvokeId = invokeId;
			FunctionCall = functionCall;

			// Runs only after Dtm, InvokeId and FunctionCall are set, so overrides can use them.
			OnInitialize();

			return true;
		}

		bool IDtmActiveXControl.PrepareToRelease()
		{
			// A refused close check keeps the control, and the driver, as they are.
			if (!CheckPreparedtoRelease())
				return false;

			// Send blocks until the release work has run on the UI thread, so the caller sees the
			// control fully unregistered on return.
			SynchronizationContext.Send(SynchronizedPrepareToRelease, null);
			return true;
		}

		// Called when the control starts to initialize
		protected virtual void OnInitialize()
		{
		}

		// Called before the control is released
		protected virtual void OnPrepareToRelease()
		{
		}

		// Asked before the control is released; false keeps it
		protected virtual bool CheckPreparedtoRelease()
		{
			return true;
		}

		#endregion

		#region private methods

		private void SynchronizedPrepareToRelease(object state)
		{
			// Subclasses clean up while Dtm is still set.
			OnPrepareToRelease();

			// The private registration interface is tried first; the base-services interface is
			// only a fallback, and if neither is implemented nothing is unregistered.
			IPrivateActiveXRegistration register = Dtm as IPrivateActiveXRegistration;

			if (register != null)
			{
				register.UnregisterActiveXControl(InvokeId, true);
			}
			else
			{
				IDTMBaseServices baseServices = Dtm as IDTMBaseServices;

				if (baseServices != null)
				{
					baseServices.UnregisterActiveXControl(InvokeId, true);
				}
			}

			// Cleared last so the control holds no driver reference after release.
			Dtm = null;
		}

		#endregion		

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (_components != null))
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
