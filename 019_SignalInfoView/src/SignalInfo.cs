using System.ComponentModel;

namespace SignalInfoView
{
    /// <summary>
    /// One signal as the view shows it: the caller fills it, the grid binds it and the user edits
    /// its Value. A changed Value is reported, so the bound list raises ListChanged.
    /// </summary>
    public class SignalInfo : INotifyPropertyChanged
    {
        private string value;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    if (PropertyChanged != null)
                        PropertyChanged(this, new PropertyChangedEventArgs("Value"));
                }
            }
        }

        public SignalInfoType SignalType { get; set; }

        public string SignalTypeName { get; set; }

        public int DevicePosition { get; set; }

        public string DeviceName { get; set; }

        public bool IsSafeSignal { get; set; }

        public string SafeStandardName { get; set; }
    }
}
