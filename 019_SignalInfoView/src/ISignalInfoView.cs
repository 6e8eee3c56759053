/*
 * Defines the contract for a Windows Forms dialog listing SignalInfo entries. Callers fill it with
 * the signals, a version string and an active signal name. They then read entries by index or
 * count and call Show to get a DialogResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace SignalInfoView
{
    public interface ISignalInfoView
    {
        event ListChangedEventHandler ListChanged;
        /// <summary>
        /// The suppression only silences the spelling rule for the word Infos in the member name.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos")]
        void Initialize(IEnumerable<SignalInfo> signalInfos, string productVersion, string activeSignalName);
        void Reinitialize();
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Infos")]
        IEnumerable<SignalInfo> SignalInfos { get; }
        bool IsReadOnly { get; set; }
        int SignalInfoCount { get; }
        SignalInfo this[int index] { get; }
        DialogResult Show();
    }
}
