/*
 * Gives an owner, made of an optional computer name and a user name, an order for sorting. A null
 * or empty computer name is stored as null. Owners without a computer name sort before owners with
 * one. Ties are broken by comparing the user names case-insensitively under the invariant culture.
 */
using System;

namespace Galtarix.Eclipse.EclipseTools
{
    public class OwnerName : IComparable
    {
        IncrementalName _computerName;

        string _user;

        public OwnerName(string computerName, string user)
        {
            _user = user;
            if (!string.IsNullOrEmpty(computerName))
            {
                _computerName = new IncrementalName(computerName);
            }
        }

        public int CompareTo(object obj)
        {
            if (obj is OwnerName)
            {
                OwnerName otherOwnerName = obj as OwnerName;
                // When neither side has a computer name, only the user names decide.
                if (otherOwnerName._computerName == null && _computerName == null)
                {
                    return string.Compare(_user, otherOwnerName._user, StringComparison.InvariantCultureIgnoreCase);
                }
                if (_computerName == null)
                {
                    return -1;
                }

                if (otherOwnerName._computerName == null)
                {
                    return 1;
                }

                int value = _computerName.CompareTo(otherOwnerName._computerName);
                if (value == 0)
                {
                    value = string.Compare(_user, otherOwnerName._user, StringComparison.InvariantCultureIgnoreCase);
                }

                return value;
            }

            // Anything that is not an OwnerName, null included, makes this owner sort first.
            return -1;
        }
    }
}
