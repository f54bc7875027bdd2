/*
 * Carries query types together with the security roles that the query type list page shows beside
 * them.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Crm;
    using Lannera.Afx.Security;

    public class QueryTypeListModel
    {
        public IEnumerable<QueryType> QueryTypes { get; set; }

        public IEnumerable<Role> Roles { get; set; }
    }
}
