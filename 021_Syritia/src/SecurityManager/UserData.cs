/*
 * Keeps the list of users in memory and stores it in the local database file. It relies on the
 * UserDatabase base class to copy a network database in before loading and back after saving. The
 * file holds a UInt32 format version, then an Int32 CRC of the plain payload, then the payload
 * with every byte XORed by a fixed constant. The payload is a UInt16 user count followed by each
 * User record. The CRC is also kept in application property 1901u, and LoadData accepts the file
 * only when the two match. Adding and removing users raises an access-management event through
 * UtlCLibService.
 */
namespace Syritia.SecurityManager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Globalization;
    using System.Security.Permissions;
    using Syritia.UtlCLibServiceProvider;

    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class UserData : UserDatabase, IEnumerable
    {
        private const UInt32 FILE_VERSION = 1;
        /// <summary>
        /// The indexes taken by GetUserAt and RemoveUserAt are positions in this list, which keeps
        /// insertion order.
        /// </summary>
        private List<User> listOfUser;

        public UserData()
        {
            this.listOfUser = new List<User>();
        }

        /// <summary>
        /// XOR with the same constant undoes itself, so this one method encodes before writing and
        /// decodes after reading; it changes the array in place.
        /// </summary>
        private static void CamouflageData(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)(data[i] ^ 0x9b);
            }
        }

        /// <summary>
        /// Builds the payload that Save stores: the user count followed by each record as written
        /// by User.Write.
        /// </summary>
        private byte[] GetListOfUser()
        {
            MemoryStream memoryStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
            UInt16 count = (UInt16)this.listOfUser.Count;

            binaryWriter.Write(count);

            int i;

            for (i = 0; i < count; i++)
            {
                this.listOfUser[i].Write(binaryWriter);
            }

            byte[] buffer = memoryStream.GetBuffer();

            binaryWriter.Close();

            return buffer;
        }

        /// <summary>
        /// Replaces the list with the records in a decoded payload; the list is cleared first so it
        /// holds only records from this buffer.
        /// </summary>
        private void SetListOfUser(byte[] buffer)
        {
            this.listOfUser.Clear();

            MemoryStream memoryStream = new MemoryStream(buffer);
            BinaryReader binaryReader = new BinaryReader(memoryStream);
            UInt16 count = binaryReader.ReadUInt16();

            for (int i = 0; i < count; i++)
            {
                User user = new User();

                user.Read(binaryReader);

                this.listOfUser.Add(user);
            }

            binaryReader.Close();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = false)]
        private int LoadData()
        {
            // Any exception is swallowed and leaves this E_FAIL, so callers see only success or
            // failure, with the list empty or partly filled.
            int status = HRESULTs.E_FAIL;

            try
            {
                // Cleared up front so a wrong file version or a CRC mismatch ends with no users
                // loaded.
                this.listOfUser.Clear();

                if (File.Exists(this.LocalDatabase))
                {
                    FileStream fileStream = File.Open(this.LocalDatabase, FileMode.Open);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    int length = (int)fileStream.Length;
                    UInt32 version = binaryReader.ReadUInt32();

                    if (version == UserData.FILE_VERSION)
                    {
                        // Skips the CRC stored in the file header. The check below compares
                        // against property 1901u instead, which Save and
                        // CopyNetworkCrcToProperties set.
                        binaryReader.ReadInt32();

                        // The header is 4 bytes of version plus 4 bytes of CRC, and the rest is
                        // payload; for example, a 120-byte file gives a 112-byte buffer.
                        length -= 8;

                        byte[] buffer = binaryReader.ReadBytes(length);

                        // Decoded before the CRC is taken, because Save computes the CRC on the
                        // plain payload.
                        UserData.CamouflageData(buffer);

                        int storedCrc = 0;

                        // is no application hive, then global crc check is not possible
                        if (UtlCLibService.Instance.GetApplicationPropertyLong(1901u, ref storedCrc))
                        {
                            int localCrc = (int)UtlCLibService.Instance.CalculateCrc(buffer);

                            // A mismatch leaves status at E_FAIL and the list empty.
                            if (storedCrc == localCrc)
                            {
                                this.SetListOfUser(buffer);

                                status = HRESULTs.S_OK;
                            }
                        }
                        else
                        {
                            this.SetListOfUser(buffer);

                            status = HRESULTs.S_OK;
                        }
                    }

                    binaryReader.Close();
                }
                else
                {
                    int storedCrc = 0;

                    // The return value is ignored; if the property cannot be read, storedCrc stays
                    // 0.
                    UtlCLibService.Instance.GetApplicationPropertyLong(1901u, ref storedCrc);

                    // A nonzero value means Save or a network copy once recorded a CRC, so a
                    // missing file fails. With 0, a missing file just means an empty user list.
                    if (storedCrc == 0)
                    {
                        // no network database is used, ignore all errors during loading
                        status = HRESULTs.S_OK;
                    }
                }
            }
            catch (Exception)
            {
            }

            return status;
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = false)]
        public int Load()
        {
            int status = HRESULTs.E_FAIL;
            // Passes false, so a network database that is copied in is unlocked again before the
            // local file is read.
            int initStatus = this.InitializeUserDatabase(false);

            if (HRESULTs.SUCCEEDED(initStatus))
            {
                if (HRESULTs.SUCCEEDED(this.LoadData()))
                {
                    // Passes on S_FALSE from the initialisation rather than S_OK, so callers can
                    // tell that the network database was missing or in use.
                    status = initStatus;
                }
                else
                {
                    status = HRESULTs.E_FAIL;
                }
            }
            else
            {
                status = HRESULTs.E_FAIL;
            }

            // Example: if another process holds the network file, InitializeUserDatabase returns
            // S_FALSE. The local file still loads, and the database is marked protected. S_OK or
            // any failure clears the flag.
            this.LocalDatabaseProtected = (status == HRESULTs.S_FALSE) ? true : false;

            return status;
        }

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = false)]
        public int LoadAndLock()
        {
            int status = HRESULTs.E_FAIL;
            // Passes true, so the network database stays locked after the copy. A later Save can
            // then write the changes back through UninitializeUserDatabase.
            int initStatus = this.InitializeUserDatabase(true);

            if (HRESULTs.SUCCEEDED(initStatus))
            {
                if (HRESULTs.SUCCEEDED(this.LoadData()))
                {
                    status = initStatus;
                }
                else
                {
                    status = HRESULTs.E_FAIL;
                }
            }
            else
            {
                status = HRESULTs.E_FAIL;
            }

            this.LocalDatabaseProtected = (status == HRESULTs.S_FALSE) ? true : false;

            return status;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = false)]
        public int Save()
        {
            int status = HRESULTs.E_FAIL;

            try
            {
                // FileMode.Create truncates any existing local file, so the whole database is
                // rewritten.
                FileStream fileStream = File.Open(this.LocalDatabase, FileMode.Create);
                BinaryWriter binaryWriter = new BinaryWriter(fileStream);

                binaryWriter.Write(UserData.FILE_VERSION);

                byte[] buffer = this.GetListOfUser();
                // The CRC is taken on the plain payload before the XOR, the reverse of the order
                // LoadData uses.
                int crc = (int)UtlCLibService.Instance.CalculateCrc(buffer);

                // The CRC is stored in property 1901u as well as in the file header; LoadData
                // compares against the property.
                UtlCLibService.Instance.SetApplicationPropertyLong(1901u, crc);

                binaryWriter.Write(crc);

                UserData.CamouflageData(buffer);
                binaryWriter.Write(buffer);
                binaryWriter.Close();

                // After the local file is closed it is copied back to the network database, if one
                // is locked. S_OK needs both the write and this step to succeed.
                if (HRESULTs.SUCCEEDED(this.UninitializeUserDatabase()))
                {
                    status = HRESULTs.S_OK;
                }
            }
            catch (Exception)
            {
            }

            return status;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void SetEvent(AccessManagementEvent eventType, string user)
        {
            // The enum is passed as its numeric UInt32 value, and the user name is wrapped in a
            // StringBuilder for the service call.
            UInt32 type = Convert.ToUInt32(eventType, CultureInfo.InvariantCulture);

            UtlCLibService.Instance.SetEvent(type, new System.Text.StringBuilder(user));
        }

        public int GetCountOfUser()
        {
            return this.listOfUser.Count;
        }

        public int GetCountOfUser(string group)
        {
            int count = 0;

            if (!String.IsNullOrEmpty(group))
            {
                // Only the four known group names are counted; any other name, or null or empty,
                // gives 0 without scanning the list.
                if ((String.Compare(group, User.USER_MAINTENANCE, StringComparison.Ordinal) == 0) ||
                    (String.Compare(group, User.USER_COMMISSIONING, StringComparison.Ordinal) == 0) ||
                    (String.Compare(group, User.USER_DEVELOPMENT, StringComparison.Ordinal) == 0) ||
                    (String.Compare(group, User.USER_ADMINISTRATION, StringComparison.Ordinal) == 0))
                {
                    foreach (User userVar in this.listOfUser)
                    {
                        if (String.Compare(group, userVar.group, StringComparison.Ordinal) == 0)
                        {
                            count++;
                        }
                    }
                }
            }

            return count;
        }

        public User GetUserAt(int index)
        {
            User user = null;

            // An out-of-range index returns null rather than throwing.
            if ((index >= 0) && (index < this.listOfUser.Count))
            {
                user = this.listOfUser[index];
            }

            return user;
        }

        public void AddUser(User user)
        {
            // The event is raised before the user is added, and there is no check for an existing
            // user with the same name.
            this.SetEvent(AccessManagementEvent.UME_ADD, user.name);
            this.listOfUser.Add(user);
        }

        public void RemoveAllUser()
        {
            this.SetEvent(AccessManagementEvent.UME_DELETE_ALL, String.Empty);
            this.listOfUser.Clear();
        }

        public void RemoveUserAt(int index)
        {
            // An out-of-range index is ignored and raises no event.
            if ((index >= 0) && (index < this.listOfUser.Count))
            {
                User user = this.listOfUser[index];

                this.SetEvent(AccessManagementEvent.UME_DELETE, user.name);
                this.listOfUser.RemoveAt(index);
            }
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates the live list, so adding or removing users during a foreach makes the
            // enumerator throw.
            return this.listOfUser.GetEnumerator();
        }
    }
}
