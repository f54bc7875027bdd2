/*
 * Carries the security securables for a list view to render.
 */
using System.Collections.Generic;
using Lannera.Afx.Security;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Security
{
    public class SecurableListModel
    {
        public IEnumerable<Securable> Securables { get; set; }
    }
}
