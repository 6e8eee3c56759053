/*
 * Holds one user account as six public fields and reads and writes it as a versioned binary
 * record; UserData places these records one after another in its database file. Write always emits
 * the current version. Read accepts versions 1 to 3 and gives fields missing from older records
 * default values. Equality and the hash code both cover every field, including the password.
 */
namespace Syritia.SecurityManager
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    public class User
    {
        /// <summary>
        /// Record version written by Write; Read must keep a branch for every version up to this
        /// one.
        /// </summary>
        private const UInt32 VERSION = 3;

        public const string USER_MAINTENANCE = "Maintenance";
        public const string USER_COMMISSIONING = "Commissioning";
        public const string USER_DEVELOPMENT = "Development";
        public const string USER_ADMINISTRATION = "Administration";

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public String name;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public String fullName;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public String description;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public String password;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public String group;

        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
        public UInt32 options;

        /// <summary>
        /// Two references to the same object are equal, and so are two nulls. Otherwise both must
        /// be non-null, all five strings must match under the current culture's comparison, and
        /// options must match.
        /// </summary>
        public static bool operator ==(User user1, User user2)
        {
            bool equal = false;

            // ReferenceEquals is used because user1 == user2 here would call this operator again
            // and recurse.
            if (!object.ReferenceEquals(user1, user2))
            {
                if (((object)user1 != null) && ((object)user2 != null) &&
                    (String.Compare(user1.name, user2.name, StringComparison.CurrentCulture) == 0) &&
                    (String.Compare(user1.fullName, user2.fullName, StringComparison.CurrentCulture) == 0) &&
                    (String.Compare(user1.description, user2.description, StringComparison.CurrentCulture) == 0) &&
                    (String.Compare(user1.password, user2.password, StringComparison.CurrentCulture) == 0) &&
                    (String.Compare(user1.group, user2.group, StringComparison.CurrentCulture) == 0) &&
                    (user1.options == user2.options))
                {
                    equal = true;
                }
            }
            else
            {
                equal = true;
            }

            return equal;
        }

        public static bool operator !=(User user1, User user2)
        {
            bool notEqual = !(user1 == user2);

            return notEqual;
        }

        public override bool Equals(object obj)
        {
            bool equals = false;

            if (obj != null)
            {
                // The as cast gives null for any non-User object, which leaves equals false.
                User user = obj as User;

                if ((object)user != null)
                {
                    equals = (this == user);
                }
            }

            return equals;
        }

        public override int GetHashCode()
        {
            // Starting from 12, each field's hash is added after the running value is multiplied
            // by 7, so the same values in different fields give a different result.
            int start = 12;

            start = 7 * start + this.name.GetHashCode();
            start = 7 * start + this.fullName.GetHashCode();
            start = 7 * start + this.description.GetHashCode();
            start = 7 * start + this.password.GetHashCode();
            start = 7 * start + this.group.GetHashCode();
            start = 7 * start + this.options.GetHashCode();

            return start;
        }

        /// <summary>
        /// Expects the stream to be positioned at a record written by Write and leaves it just past
        /// that record, so UserData can call it for consecutive records.
        /// </summary>
        public void Read(BinaryReader binaryReader)
        {
            UInt32 version = binaryReader.ReadUInt32();

            // The version checks add up: a version 3 record passes all three blocks and reads four
            // strings, then group, then options.
            if (version >= 1)
            {
                this.name = binaryReader.ReadString();
                this.fullName = binaryReader.ReadString();
                this.description = binaryReader.ReadString();
                this.password = binaryReader.ReadString();
            }
            if (version >= 2)
            {
                this.group = binaryReader.ReadString();

                // A version 2 or later record with an empty group is placed in Development, while
                // a version 1 record gets an empty group.
                if (String.IsNullOrEmpty(this.group))
                {
                    this.group = User.USER_DEVELOPMENT;
                }
            }
            else
            {
                this.group = String.Empty;
            }
            // Example: a version 1 record ends with group empty and options 0; a version 2 record
            // reads group but still gets options 0.
            if (version >= 3)
            {
                this.options = binaryReader.ReadUInt32();
            }
            else
            {
                this.options = 0;
            }
        }

        public void Write(BinaryWriter binaryWriter)
        {
            // Fields go out in the order Read takes them back. BinaryWriter.Write(string) throws
            // on null, so every string field must be set before saving.
            binaryWriter.Write(User.VERSION);
            binaryWriter.Write(this.name);
            binaryWriter.Write(this.fullName);
            binaryWriter.Write(this.description);
            binaryWriter.Write(this.password);
            binaryWriter.Write(this.group);
            binaryWriter.Write(this.options);
        }
    }
}
