namespace Syritia.ST.CommonServices.PsrTrisafe
{
    /// <summary>
    /// The error state diagnosis of the connected safety module, as the main application starts it.
    /// </summary>
    public interface IPsrErrorState
    {
        void ShowErrorStateDialog();
    }
}
