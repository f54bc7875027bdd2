/*
 * Carries users and roles for the user list view, each as a settable sequence backed by a private
 * field; nothing here links the two lists.
 */
using System.Collections.Generic;

using Lannera.Afx.Integration;
using Lannera.Afx.Doc;
using Lannera.Afx.Security;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Security
{
    public class UserListModel
    {
        private IEnumerable<User> _users;
        public IEnumerable<User> Users { get { return this._users; } set { this._users = value; } }

        private IEnumerable<Role> _roles;
        public IEnumerable<Role> Roles { get { return this._roles; } set { this._roles = value; } }

    }
}
