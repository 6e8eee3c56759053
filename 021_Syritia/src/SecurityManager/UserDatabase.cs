/*
 * Manages the local user database file users.udb in the application data folder, plus an optional
 * network copy whose path comes from application property 1902u. When a distinct network path
 * exists, InitializeUserDatabase opens that file exclusively. It then copies its bytes over the
 * local file and its header CRC into property 1901u, and either releases the lock or keeps it for
 * the caller. UninitializeUserDatabase later copies the local file back, releases the lock and
 * records the network path again. The lock itself is the open networkDatabaseStream together with
 * networkDatabaseLocked; these methods share it, and UnlockNetworkDatabase or Dispose releases it.
 */
namespace Syritia.SecurityManager
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Syritia.UtlCLibServiceProvider;
    using Syritia.UtlCLibServiceProvider.Properties;

    public class UserDatabase : IDisposable
    {
        private string localDatabase;
        private string networkDatabase;
        private bool networkDatabaseLocked;
        private bool localDatabaseProtected;
        /// <summary>
        /// Opened with FileShare.None, so no other process can open the network file while this
        /// stream is open.
        /// </summary>
        private FileStream networkDatabaseStream;
        private bool disposed;

        public UserDatabase()
        {
            StringBuilder applicationDataPath = new StringBuilder(260);

            UtlCLibService.Instance.GetApplicationDataPath(applicationDataPath);

            // The path is fixed at construction, since LocalDatabase has no setter.
            this.localDatabase = applicationDataPath.ToString() + "\\users.udb";
        }

        public string LocalDatabase
        {
            get
            {
                return this.localDatabase;
            }
        }

        public string NetworkDatabase
        {
            get
            {
                return this.networkDatabase;
            }
            set
            {
                this.networkDatabase = value;
            }
        }

        public bool IsNetworkDatabaseLocked()
        {
            return this.networkDatabaseLocked;
        }

        public bool LocalDatabaseProtected
        {
            get
            {
                return this.localDatabaseProtected;
            }
            set
            {
                this.localDatabaseProtected = value;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the stream is released, and the disposed flag makes a second call do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.networkDatabaseStream != null)
                    {
                        this.networkDatabaseStream.Dispose();
                    }
                }

                this.disposed = true;
            }
        }

        private void InitializeNetworkDatabase()
        {
            StringBuilder networkDatabase = new StringBuilder(260);

            UtlCLibService.Instance.GetApplicationProperty(1902u, networkDatabase);

            // A network path equal to the local one, ignoring case, is stored as empty, so the
            // class treats it as having no network database.
            if (String.Compare(this.localDatabase, networkDatabase.ToString(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                this.networkDatabase = networkDatabase.ToString();
            }
            else
            {
                this.networkDatabase = "";
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public int LockNetworkDatabase()
        {
            // Returns S_FALSE when no network path is set or its directory part is empty or
            // missing, and S_OK when the file is opened. Returns E_FAIL when opening throws, for
            // example when another process already holds the file.
            int status = HRESULTs.S_FALSE;

            if ((this.networkDatabase != null) && (this.networkDatabase.Length != 0))
            {
                string directoryName = Path.GetDirectoryName(this.networkDatabase);

                if ((directoryName != null) && (directoryName.Length != 0) && Directory.Exists(directoryName))
                {
                    try
                    {
                        // OpenOrCreate creates the file if it is missing. InitializeUserDatabase
                        // calls this only after File.Exists succeeds, but a call from
                        // CopyLocalDatabaseToNetworkDatabase can start a new file.
                        this.networkDatabaseStream = new FileStream(this.networkDatabase, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                        this.networkDatabaseLocked = true;

                        status = HRESULTs.S_OK;
                    }
                    catch (Exception)
                    {
                        status = HRESULTs.E_FAIL;
                    }
                }
            }

            return status;
        }

        public void UnlockNetworkDatabase()
        {
            // Does nothing when no lock is held, so repeated calls have no effect.
            if (this.networkDatabaseLocked)
            {
                this.networkDatabaseStream.Close();
                this.networkDatabaseLocked = false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected int CopyNetworkDatabaseToLocalDatabase()
        {
            // Needs networkDatabaseStream to be open. It rewinds that stream and overwrites the
            // local file with its contents unchanged, header included.
            int status = HRESULTs.E_FAIL;
            BinaryWriter binaryWriter = null;

            try
            {
                FileStream fileStream = File.Open(this.LocalDatabase, FileMode.Create);
                binaryWriter = new BinaryWriter(fileStream);

                this.networkDatabaseStream.Position = 0;
                int length = (int)this.networkDatabaseStream.Length;
                byte[] data = new byte[length];

                this.networkDatabaseStream.Read(data, 0, length);
                binaryWriter.Write(data);
                binaryWriter.Close();
                // Set to null after a normal close, so the finally block closes the writer only
                // when an exception skipped this point.
                binaryWriter = null;

                status = HRESULTs.S_OK;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (binaryWriter != null)
                {
                    binaryWriter.Close();
                    binaryWriter = null;
                }
            }

            return status;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected int CopyLocalDatabaseToNetworkDatabase()
        {
            int status = HRESULTs.E_FAIL;
            FileStream fileStream = null;

            try
            {
                // The local file must exist; otherwise File.Open throws and E_FAIL is returned.
                fileStream = File.Open(this.LocalDatabase, FileMode.Open);

                int length = (int)fileStream.Length;
                byte[] data = new byte[length];
                int lockStatus = HRESULTs.S_OK;

                // Takes the lock itself when none is held.
                if (!this.IsNetworkDatabaseLocked())
                {
                    lockStatus = this.LockNetworkDatabase();
                }
                if (HRESULTs.SUCCEEDED(lockStatus))
                {
                    fileStream.Read(data, 0, length);
                    this.networkDatabaseStream.Position = 0;
                    this.networkDatabaseStream.Write(data, 0, length);
                    // SetLength trims leftover bytes: if the network file was 500 bytes and the
                    // local one is 300, the result is exactly 300 bytes.
                    this.networkDatabaseStream.SetLength(length);

                    status = HRESULTs.S_OK;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                    fileStream = null;
                }
            }

            return status;
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Crc")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected int CopyNetworkCrcToProperties()
        {
            int status = HRESULTs.E_FAIL;

            try
            {
                this.networkDatabaseStream.Position = 0;

                // The header read below is the UInt32 version and Int32 CRC that UserData.Save
                // writes, 8 bytes in all.
                long headerLength = 8;

                if (this.networkDatabaseStream.Length >= headerLength)
                {
                    // The reader is not closed, because closing it would also close
                    // networkDatabaseStream, which must stay open while the lock is held.
                    BinaryReader binaryReader = new BinaryReader(this.networkDatabaseStream);
                    // Only format version 1 is accepted; any other version leaves E_FAIL and
                    // property 1901u unchanged.
                    UInt32 version = binaryReader.ReadUInt32();

                    // see UserData::Save(), UserData::Load()
                    if (version == 1)
                    {
                        Int32 crc = binaryReader.ReadInt32();

                        UtlCLibService.Instance.SetApplicationPropertyLong(1901u, crc);

                        status = HRESULTs.S_OK;
                    }
                }
            }
            catch (Exception)
            {
            }

            return status;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1300:SpecifyMessageBoxOptions")]
        protected int InitializeUserDatabase(bool lockNetworkDatabase)
        {
            // Returns S_OK when there is no distinct network database or the copy succeeds.
            // Returns S_FALSE when the network file is missing, unusable or in use, leaving the
            // local file untouched. Returns E_FAIL when copying fails.
            int status = HRESULTs.E_FAIL;
            string message = String.Empty;

            this.InitializeNetworkDatabase();

            // Repeats the check made in InitializeNetworkDatabase, so a network path equal to the
            // local one counts as local-only.
            if ((this.NetworkDatabase == null) ||
                (this.NetworkDatabase.Length == 0) ||
                (String.Compare(this.NetworkDatabase, this.LocalDatabase, StringComparison.OrdinalIgnoreCase) == 0))
            {
                status = HRESULTs.S_OK;
            }
            else
            {
                if (File.Exists(this.NetworkDatabase))
                {
                    int lockStatus = this.LockNetworkDatabase();

                    // E_FAIL from the lock means the file exists but could not be opened
                    // exclusively, which is reported as already in use.
                    if (lockStatus == HRESULTs.E_FAIL)
                    {
                        // The message is built only when the resource text contains a {0}
                        // placeholder for the path; otherwise no dialog appears.
                        if (!String.IsNullOrEmpty(Resource.IDS_USERMAN_ERR_DATABASE_ALREADY_IN_USE) &&
                            (Resource.IDS_USERMAN_ERR_DATABASE_ALREADY_IN_USE.IndexOf("{0}", StringComparison.Ordinal) != -1))
                        {
                            message = String.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                Resource.IDS_USERMAN_ERR_DATABASE_ALREADY_IN_USE,
                                this.NetworkDatabase);
                        }
                        status = HRESULTs.S_FALSE;
                    }
                    else if (lockStatus == HRESULTs.S_FALSE)
                    {
                        // S_FALSE here comes from a path with an empty directory part, such as a
                        // bare file name, or from a directory check that failed.
                        if (!String.IsNullOrEmpty(Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE) &&
                            (Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE.IndexOf("{0}", StringComparison.Ordinal) != -1))
                        {
                            message = String.Format(
                                System.Globalization.CultureInfo.CurrentCulture,
                                Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE,
                                this.NetworkDatabase);
                        }
                        status = HRESULTs.S_FALSE;
                    }
                    else
                    {
                        // Both the file and its CRC must copy for S_OK. If either fails, the lock
                        // is released whatever the caller asked for.
                        if (HRESULTs.SUCCEEDED(this.CopyNetworkDatabaseToLocalDatabase()))
                        {
                            if (HRESULTs.SUCCEEDED(this.CopyNetworkCrcToProperties()))
                            {
                                // When lockNetworkDatabase is true the stream stays open, so
                                // UninitializeUserDatabase can later write the local file back.
                                if (!lockNetworkDatabase)
                                {
                                    this.UnlockNetworkDatabase();
                                }

                                status = HRESULTs.S_OK;
                            }
                            else
                            {
                                this.UnlockNetworkDatabase();
                                status = HRESULTs.E_FAIL;
                            }
                        }
                        else
                        {
                            this.UnlockNetworkDatabase();
                            status = HRESULTs.E_FAIL;
                        }
                    }
                }
                else
                {
                    if (!String.IsNullOrEmpty(Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE) &&
                        (Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE.IndexOf("{0}", StringComparison.Ordinal) != -1))
                    {
                        message = String.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            Resource.IDS_USERMAN_ERR_NO_NETWORK_DATABASE,
                            this.NetworkDatabase);
                    }
                    status = HRESULTs.S_FALSE;
                }
            }

            // Shown once after all branches, so every S_FALSE case shares one dialog call; the
            // call blocks until the user closes the box.
            if (!String.IsNullOrEmpty(message))
            {
                MessageBox.Show(
                    message,
                    Resource.IDS_USERMAN_DLG_TITLE,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);
            }

            return status;
        }

        protected int UninitializeUserDatabase()
        {
            int status = HRESULTs.E_FAIL;

            // With no distinct network database there is nothing to copy back.
            if ((this.NetworkDatabase == null) ||
                (this.NetworkDatabase.Length == 0) ||
                (String.Compare(this.NetworkDatabase, this.LocalDatabase, StringComparison.OrdinalIgnoreCase) == 0))
            {
                status = HRESULTs.S_OK;
            }
            else if (this.IsNetworkDatabaseLocked())
            {
                // If copying back fails, E_FAIL is returned and the lock stays held.
                if (HRESULTs.SUCCEEDED(this.CopyLocalDatabaseToNetworkDatabase()))
                {
                    this.UnlockNetworkDatabase();

                    // The path is written back to property 1902u, the property that
                    // InitializeNetworkDatabase reads.
                    UtlCLibService.Instance.SetApplicationPropertyString(
                        1902u,
                        new StringBuilder(this.NetworkDatabase));

                    status = HRESULTs.S_OK;
                }
            }
            else
            {
                // When the network database is configured but not locked, as after Load or a
                // failed lock, nothing is copied back and the changes stay in the local file only.
                status = HRESULTs.S_OK;
            }

            return status;
        }
    }
}
