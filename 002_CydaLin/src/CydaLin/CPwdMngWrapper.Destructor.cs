namespace CydaLin
{
    // The other half of CPwdMngWrapper: its destructor, which frees the native manager.
    public partial class CPwdMngWrapper
    {
        private unsafe void agj()
        {
            Module1.agj(this.mngr);
        }
    }
}
