/*
 * Lets an InfoPath form capture a handwritten signature from a signature pad when a button is
 * clicked, and stores the resulting image string in the form's my:Signature field. The host calls
 * OnStartup, which fetches the Application and EventManager objects. It then calls
 * FinishInitialization, which runs InternalStartup to attach the button's Clicked handler before
 * raising Startup. The click handler tries pad types in a fixed order until Capture succeeds, then
 * saves the signature and writes the image string into the main data source.
 */
using System;
using System.Xml.XPath;
using Microsoft.Office.InfoPath;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.AddIn.Contract.Collections;
using SIGNCAPLib;

namespace SelmeNo
{
    [Microsoft.VisualStudio.Tools.Applications.Contract.EntryPointAttribute(0)]
    public sealed class FormCode : XmlFormHostItem
    {
        internal Microsoft.Office.InfoPath.Application Application;
        internal EventManager EventManager;

        #region Form Code
        /// <summary>
        /// Depends on EventManager already being set by OnStartup. The key "CTRL1_5" must match the
        /// button's control id in the form template.
        /// </summary>
        public void InternalStartup()
        {
            ((ButtonEvent)EventManager.ControlEvents["CTRL1_5"]).Clicked += new ClickedEventHandler(CTRL1_5_Clicked);
        }

        public void CTRL1_5_Clicked(object sender, ClickedEventArgs ev)
        {
            PadSignotecSignatureDevice oPAD = new PadSignotecSignatureDeviceClass();
            short nUSBVersion = 101;
            // Cycles through pad types in the order 101, 111, 102, 112. A capture that fails with
            // error code -94 moves on to the next type. Any other COM error, or -94 on type 112,
            // leaves the handler without touching the form, so Capture runs at most four times.
            while (true)
            {
                oPAD.SetPadType(nUSBVersion);
                try
                {
                    oPAD.Capture();
                    break;
                }
                catch (COMException ex)
                {
                    if (ex.ErrorCode == -94)
                    {
                        switch (nUSBVersion)
                        {
                            case 101:
                                nUSBVersion = 111;
                                break;
                            case 102:
                                nUSBVersion = 112;
                                break;
                            case 111:
                                nUSBVersion = 102;
                                break;
                            // Type 112 lands here, so a fourth failed attempt simply returns.
                            default:
                                return;
                        }
                    }
                    else
                    {
                        return;
                    }
                }
            }

            // Navigate to the node "my:Signature" in the XML file
            XPathNavigator node = this.MainDataSource.CreateNavigator();
            // Reached only after a successful Capture, because every failure path returns. The
            // Image property is read after this call.
            oPAD.SaveSignatureEx("", 201, 0, 1);
            string sImg = (string)oPAD.Image;
            // NamespaceManager resolves the "my" prefix, and any existing value in the node is
            // overwritten.
            node.SelectSingleNode("//my:Signature", this.NamespaceManager).SetValue(sImg);
        }
        #endregion

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public FormCode(IRemoteArgumentArrayContract initArgs)
            : base(initArgs)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override string PrimaryCookie
        {
            get
            {
                return "XmlForm";
            }
        }

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void OnStartup()
        {
            // The base setup runs first so that GetHostObject can supply the host objects.
            base.OnStartup();
            this.Application = (Microsoft.Office.InfoPath.Application)base.GetHostObject("Microsoft.Office.InfoPath.Application", "Application");
            this.EventManager = (EventManager)base.GetHostObject("Microsoft.Office.InfoPath.EventManager", "EventManager");
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void FinishInitialization()
        {
            base.FinishInitialization();
            // Handlers are attached here, after OnStartup has filled EventManager and before
            // Startup subscribers are notified.
            this.InternalStartup();
            if (this.Startup != null)
            {
                this.Startup(this, EventArgs.Empty);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        protected override void OnShutdown()
        {
            if (this.Shutdown != null)
            {
                // Subscribers run before base.OnShutdown.
                this.Shutdown(this, EventArgs.Empty);
            }
            base.OnShutdown();
        }
    }
}
