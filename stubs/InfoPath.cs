// A plain stand-in for Microsoft InfoPath, which hosts FormCode and can't run here: it holds the
// form's data and opens, clicks and closes the form.
using System;
using System.Collections.Generic;
using System.Xml;
using System.AddIn.Contract.Collections;

namespace Microsoft.Office.InfoPath
{
    public class Application
    {
    }

    public class EventManager
    {
        public Dictionary<string, ButtonEvent> ControlEvents = new Dictionary<string, ButtonEvent>();
    }

    public class ClickedEventArgs : EventArgs
    {
    }

    public delegate void ClickedEventHandler(object sender, ClickedEventArgs e);

    public class ButtonEvent
    {
        public ClickedEventHandler Clicked;
    }

    public abstract class XmlFormHostItem
    {
        readonly Application application = new Application();
        readonly EventManager eventManager = new EventManager();

        protected XmlFormHostItem(IRemoteArgumentArrayContract initArgs)
        {
        }

        /// <summary>
        /// This stub holds the main data as an XmlDocument, unlike InfoPath, where MainDataSource
        /// is a DataSource that is read through CreateNavigator.
        /// </summary>
        public XmlDocument MainDataSource { get; } = new XmlDocument();

        public XmlNamespaceManager NamespaceManager { get; private set; }

        protected abstract string PrimaryCookie { get; }

        protected virtual void OnStartup()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnShutdown()
        {
        }

        protected object GetHostObject(string type, string cookie)
        {
            return cookie == "EventManager" ? eventManager : application;
        }

        public void Open(string template, params string[] buttons)
        {
            MainDataSource.Load(template);
            NamespaceManager = new XmlNamespaceManager(MainDataSource.NameTable);
            foreach (var pair in MainDataSource.DocumentElement.CreateNavigator().GetNamespacesInScope(XmlNamespaceScope.Local))
            {
                NamespaceManager.AddNamespace(pair.Key, pair.Value);
            }
            foreach (string button in buttons)
            {
                eventManager.ControlEvents[button] = new ButtonEvent();
            }
            OnStartup();
            FinishInitialization();
        }

        public void Click(string button)
        {
            eventManager.ControlEvents[button].Clicked?.Invoke(this, new ClickedEventArgs());
        }

        public void Close()
        {
            OnShutdown();
        }
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Contract
{
    public class EntryPointAttribute : Attribute
    {
        public EntryPointAttribute(int id)
        {
        }
    }
}

namespace System.AddIn.Contract.Collections
{
    public interface IRemoteArgumentArrayContract
    {
    }
}
