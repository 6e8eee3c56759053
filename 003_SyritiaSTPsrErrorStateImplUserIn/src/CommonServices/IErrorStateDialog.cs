namespace Syritia.ST.CommonServices.PsrTrisafe
{
    /// <summary>
    /// The error state dialog: shown to the user, told when a device command has finished.
    /// </summary>
    public interface IErrorStateDialog
    {
        void DisplayDialog();

        void ActionFinished(bool successful);

        void SetErrorState();
    }
}
