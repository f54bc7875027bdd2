/*
 * Carries report security entries together with the roles and report definitions that the security
 * list view lists beside them.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Report
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Report;

    public class SecurityListModel
    {
        public IEnumerable<ReportSecurity> Securities { get; set; }

        public IEnumerable<ReportRole> Roles { get; set; }
        
        public IEnumerable<ReportDefinition> ReportDefinitions { get; set; }

    }
}
