// Stand-in for the host programming environment's COM type libraries (namespaces MULTIPROG and
// PrmLib): the interfaces and enums that the add-ins use, with only the members they call. The
// host stand-in (stubs/Host) implements the host's side of them.
namespace MULTIPROG
{
    using System;
    using System.Runtime.InteropServices;

    public enum mwt_ConnectMode
    {
        mwt_CM_Load = 0,
    }

    public enum mwt_DisconnectMode
    {
    }

    public enum mwt_LoadBehaviour
    {
        // Both names mean: loaded and active from the host's start.
        mwt_LB_LoadActive = 1,
        mwt_lb_LoadAtStartUp = 1,
    }

    public enum mwt_ComponentType
    {
        mwt_CT_Default = 0,
        mwt_CONTROLLER_COMPONENT = 1,
    }

    /// <summary>The host calls its add-ins through this interface.</summary>
    public interface IMwtAddIn
    {
        void OnConnection(object application, mwt_ConnectMode connectMode, int addInId);

        void OnDisconnection(mwt_DisconnectMode disconnectMode);

        void OnAddInsUpdate();

        void OnStartupComplete();

        string GetVendor();

        string GetVersion();

        string GetDescription();

        mwt_LoadBehaviour GetLoadBehaviour();

        mwt_ComponentType GetType();
    }

    /// <summary>The host's component management, handed to the add-ins in OnConnection.</summary>
    public interface IComponentManagement
    {
        void GetComponentClsId(Guid classId, ref Guid serviceId, out object component);
    }
}

namespace PrmLib
{
    using System;
    using System.Runtime.InteropServices;

    public enum CALL_CONDITION
    {
        // Who set off a notification: the user interface, automation, or either. 009 advises with
        // methodOfActiveProject to learn the path of whichever project is open (it prints the open
        // project), so it shares the value of either.
        CALLED_FROM_GUI = 1,
        methodOfActiveProject = 3,
        CALLED_FROM_BOTH = 3,
    }

    public enum MWT_NOTIFICATION_PRIO
    {
        NOTIFYPRIO_LOW = 0,
        nmpNormal = 1,
    }

    [Flags]
    public enum MWT_NOTIFICATION_FLAGS
    {
        MWT_INTEREST_PROJECT = 1,
    }

    /// <summary>The host's notification service (MWTNOTFADV): sinks advise it for project events.</summary>
    [Guid("0220CAFE-0108-2706-0041-0080C7AC3298")]
    public interface IMwtNotifyAdvise
    {
        void Advise(object sink, uint interestMask, CALL_CONDITION callingCondition, MWT_NOTIFICATION_PRIO priority, out uint cookie);

        void UnAdvise(uint cookie);
    }

    /// <summary>The host's class that provides IMwtNotifyAdvise.</summary>
    [Guid("CAFE0100-0108-2706-0029-0080C7AC3298")]
    public class PrmNotifyManagerClass
    {
    }

    /// <summary>Told when the host opens or closes a project.</summary>
    [Guid("0220CAFE-0108-2706-0042-0080C7AC3298")]
    public interface IMwtProjectSink
    {
        void ProjectOpen(CALL_CONDITION callingCondition, [MarshalAs(UnmanagedType.LPWStr)] string projectName);

        void ProjectClose(CALL_CONDITION callingCondition);
    }
}
