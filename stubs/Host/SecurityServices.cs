// Stand-in for the host services that the add-ins ask for through IComponentManagement: the
// project notification service (MWTNOTFADV) and the context-menu extension service (EXTCNTXT).
namespace Host
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using MULTIPROG;
    using PrmLib;
    using Syritia.SecurityManager;

    /// <summary>The host's component management: gives a service by its id.</summary>
    public class HostComponentManagement : IComponentManagement
    {
        public ProjectNotifications Notifications { get; } = new ProjectNotifications();

        public ContextMenuService ContextMenus { get; } = new ContextMenuService();

        public void GetComponentClsId(Guid classId, ref Guid serviceId, out object component)
        {
            component = serviceId == typeof(IMwtNotifyAdvise).GUID ? this.Notifications
                : serviceId == typeof(IExtendContextMenu).GUID ? (object)this.ContextMenus : null;
        }
    }

    /// <summary>
    /// The host's project notifications: sinks (either form of IMwtProjectSink) advise for project
    /// events and are told when a project is opened or closed.
    /// </summary>
    public class ProjectNotifications : IMwtNotifyAdvise
    {
        private readonly Dictionary<uint, Tuple<object, uint, CALL_CONDITION>> sinks = new Dictionary<uint, Tuple<object, uint, CALL_CONDITION>>();
        private uint lastCookie;

        public void Advise(object sink, uint interestMask, CALL_CONDITION callingCondition, MWT_NOTIFICATION_PRIO priority, out uint cookie)
        {
            cookie = ++this.lastCookie;
            this.sinks.Add(cookie, Tuple.Create(sink, interestMask, callingCondition));
        }

        public void UnAdvise(uint cookie)
        {
            this.sinks.Remove(cookie);
        }

        /// <summary>Tells the sinks that a project opens; false when one of them refuses it.</summary>
        public bool ProjectOpen(CALL_CONDITION callingCondition, string projectName)
        {
            bool allowed = true;
            foreach (object sink in this.Interested(callingCondition))
            {
                if (sink is Syritia.TranslationManager.IMwtProjectSink)
                {
                    allowed &= ((Syritia.TranslationManager.IMwtProjectSink)sink).ProjectOpen(callingCondition, projectName) == 0;
                }
                else if (sink is PrmLib.IMwtProjectSink)
                {
                    ((PrmLib.IMwtProjectSink)sink).ProjectOpen(callingCondition, projectName);
                }
            }

            return allowed;
        }

        /// <summary>Tells the sinks that the project is closed.</summary>
        public void ProjectClose(CALL_CONDITION callingCondition)
        {
            foreach (object sink in this.Interested(callingCondition))
            {
                if (sink is Syritia.TranslationManager.IMwtProjectSink)
                {
                    ((Syritia.TranslationManager.IMwtProjectSink)sink).ProjectClose(callingCondition);
                }
                else if (sink is PrmLib.IMwtProjectSink)
                {
                    ((PrmLib.IMwtProjectSink)sink).ProjectClose(callingCondition);
                }
            }
        }

        private List<object> Interested(CALL_CONDITION callingCondition)
        {
            List<object> interested = new List<object>();
            foreach (Tuple<object, uint, CALL_CONDITION> sink in this.sinks.Values)
            {
                if ((sink.Item2 & (uint)MWT_NOTIFICATION_FLAGS.MWT_INTEREST_PROJECT) != 0 && (sink.Item3 & callingCondition) != 0)
                {
                    interested.Add(sink.Item1);
                }
            }

            return interested;
        }
    }

    /// <summary>The host's context-menu extension service: extensions add entries per menu context.</summary>
    public class ContextMenuService : IExtendContextMenu
    {
        private const ushort MaxEntries = 16;
        private readonly List<Tuple<int, IContextMenuExtension>> extensions = new List<Tuple<int, IContextMenuExtension>>();

        public void Advice(int context, IContextMenuExtension extension)
        {
            this.extensions.Add(Tuple.Create(context, extension));
        }

        public void UnAdvice(int context, IContextMenuExtension extension)
        {
            this.extensions.RemoveAll(advised => advised.Item1 == context && advised.Item2 == extension);
        }

        /// <summary>The menu of a context for an item: each extension's entries, clicks handed back.</summary>
        public ContextMenuStrip CreateMenu(int context, object item)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (Tuple<int, IContextMenuExtension> advised in this.extensions.FindAll(advised => advised.Item1 == context))
            {
                IContextMenuExtension extension = advised.Item2;
                IntPtr[] texts = new IntPtr[MaxEntries];
                uint[] styles = new uint[MaxEntries];
                extension.GetEntries(item, (uint)context, MaxEntries, texts, styles, out ushort fetched);
                for (uint index = 0; index < fetched; index++)
                {
                    uint clicked = index;
                    ToolStripItem entry = menu.Items.Add(Marshal.PtrToStringUni(texts[index]), null, (s, e) => extension.Click(item, (uint)context, clicked));
                    entry.Enabled = (styles[index] & 3) == 0; // MF_GRAYED, MF_DISABLED
                    Marshal.FreeCoTaskMem(texts[index]);
                }
            }

            return menu;
        }
    }
}
