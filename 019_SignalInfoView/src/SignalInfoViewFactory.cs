/*
 * Returns a new SignalInfoForm on each call, exposed only as ISignalInfoView.
 */
namespace SignalInfoView
{
    public static class SignalInfoViewFactory
    {
        public static ISignalInfoView CreateView()
        {
            return new SignalInfoForm();
        }
    }
}
