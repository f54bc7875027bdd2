/*
 * Carries report servers and authentication types for the server list view, each as a settable
 * sequence over its own private field.
 */
using System.Collections.Generic;

using Lannera.Afx.Integration;
using Lannera.Afx.Doc;
using Lannera.Afx.Report;


namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Report
{
    public class ServerListModel
    {
        private IEnumerable<Server> _servers;
        public IEnumerable<Server> Servers { get { return this._servers; } set { this._servers = value; } }

        private IEnumerable<AuthType> _authTypes;
        public IEnumerable<AuthType> AuthTypes { get { return this._authTypes; } set { this._authTypes = value; } }

    }
}
