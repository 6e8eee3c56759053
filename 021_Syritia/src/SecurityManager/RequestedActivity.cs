namespace Syritia.SecurityManager
{
    /// <summary>
    /// An activity whose authorization is asked; each has its own value (the components switch on it).
    /// </summary>
    public enum RequestedActivity
    {
        Read,
        Copy,
        Cut,
        Update,
        Delete,
        Validate,
        Insert,
        Publish,
        Unpublish,
        Archive,
        Lock,
        Unlock,
        ManageRelations,
        ManageWorkflow,
        PrintDocument,
        SendAlerts,
        ViewHistory,
        Custom,
        Approve,
        WriteSignalVariable,
        SwitchOnline,
        LibraryManagement,
        AccessMaintenanceDialog,
    }
}
