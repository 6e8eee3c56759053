/*
 * Runs the error state dialog and relays its device commands to the ts-flash access.
 * ShowErrorStateDialog subscribes OnOperationFinished only for the span of DisplayDialog, and the
 * dialog calls back into this object's IPsrFlashAccess members. Each finished operation is passed
 * on to the dialog as ActionFinished. The connecting flag marks that the next finished operation
 * is the result of a connect, and only that result can set IsConnected.
 */
using System;
using System.Collections.Generic;
using Syritia.ST.CommonServices.PsrTrisafe;
using Syritia.ST.PsrErrorStateImpl.UserInterface;
using Syritia.Utilities;

namespace Syritia.ST.PsrErrorStateImpl
{
    /// <summary>
    /// The error state diagnosis of a safety module: shows the error state dialog and carries out
    /// its device commands through the utilities component's ts-flash access, telling the dialog
    /// when each has finished.
    /// </summary>
    public class PsrErrorState : IPsrErrorState, IPsrFlashAccess
    {
        private readonly ITsFlashAccess tsFlashAccess;

        private readonly string comPort;

        private IErrorStateDialog dialog;

        private bool connecting;

        /// <summary>
        /// Initializes a new instance for the device on the given port ("1" for COM1).
        /// </summary>
        public PsrErrorState(ITsFlashAccess tsFlashAccess, string comPort)
        {
            if (tsFlashAccess == null)
            {
                throw new ArgumentNullException("tsFlashAccess");
            }

            this.tsFlashAccess = tsFlashAccess;
            this.comPort = comPort;
        }

        public bool IsConnected { get; private set; }

        public uint CurrentDeviceId
        {
            get { return this.tsFlashAccess.DeviceIDBootloaderConnection; }
        }

        public IEnumerable<string> SlavesAddressList
        {
            get { return this.tsFlashAccess.SlavesAddressList; }
        }

        public string ErrorCodeChannel1
        {
            get { return this.tsFlashAccess.ErrorCodeChannel1; }
        }

        public string ErrorCodeChannel2
        {
            get { return this.tsFlashAccess.ErrorCodeChannel2; }
        }

        public void ShowErrorStateDialog()
        {
            // Handlers registered earlier are dropped first, so results the dialog waits for are
            // not also handled elsewhere.
            this.tsFlashAccess.ClearOperationFinishedEvents();
            this.tsFlashAccess.OperationFinished += this.OnOperationFinished;
            using (var errorStateDialog = new ErrorStateDialog(this))
            {
                this.dialog = errorStateDialog;
                errorStateDialog.DisplayDialog();
            }

            // The handler is removed and dialog nulled after disposal, so a late completion never
            // reaches the disposed dialog.
            this.tsFlashAccess.OperationFinished -= this.OnOperationFinished;
            this.dialog = null;
        }

        public void ConnectToPsr(uint deviceId)
        {
            this.ChangeConnection(deviceId);
        }

        /// <summary>
        /// Connects to the bootloader of the master (0) or of the slave with that address.
        /// </summary>
        public void ChangeConnection(uint deviceId)
        {
            this.tsFlashAccess.Init(deviceId);
            // The flag is set before the connect starts, so its OperationFinished is recognised as
            // a connect result even if it finishes quickly.
            this.connecting = true;
            this.tsFlashAccess.ConnectToBootloader(this.comPort);
        }

        public void ReadHardwareInfo()
        {
            this.tsFlashAccess.ReadHardwareInfo();
        }

        public void ReadSlaveAddresses()
        {
            // The slave addresses come from connecting to the slave bootloader; they are read from
            // SlavesAddressList after ActionFinished.
            this.tsFlashAccess.ConnectToSlaveBootloader(this.comPort);
        }

        public string PsrDeviceId()
        {
            return this.tsFlashAccess.DeviceID;
        }

        public void ResetPsr()
        {
            this.tsFlashAccess.ResetPsr();
        }

        public void DisconnectFromPsr()
        {
            // Only the local flag is cleared; no device command runs, so no OperationFinished and
            // no ActionFinished follow.
            this.IsConnected = false;
        }

        private void OnOperationFinished(object sender, TsFlashEventArgs e)
        {
            if (this.connecting)
            {
                this.connecting = false;
                // The OR keeps an existing connection: with IsConnected true, a failed slave
                // connect gives true | false = true; only DisconnectFromPsr clears it.
                this.IsConnected |= e.Succeeded;
            }

            if (this.dialog != null)
            {
                this.dialog.ActionFinished(e.Succeeded);
            }
        }
    }
}
