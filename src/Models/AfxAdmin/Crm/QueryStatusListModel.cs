/*
 * Carries the CRM query statuses for a list view to render.
 */
using System.Collections.Generic;
using Lannera.Afx.Crm;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    public class QueryStatusListModel
    {
        public IEnumerable<QueryStatus> QueryStatuses { get; set; }
    }
}
