/*
 * Carries the integration connections for the list view, along with the connection type and auth
 * type lists loaded with them.
 */
using System.Collections.Generic;
using Lannera.Afx.Integration;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration
{
    public class ConnectionListModel
    {
        public IEnumerable<Connection> Connections { get; set; }
        public IEnumerable<ConnectionType> ConnectionTypes { get; set; }
        public IEnumerable<AuthType> AuthTypes { get; set; }
    }
}
