/*
 * Carries the sequence of query sources for a CRM list view, exposed as a settable property over a
 * private field.
 */
using System.Collections.Generic;

using Lannera.Afx.Integration;
using Lannera.Afx.Doc;
using Lannera.Afx.Crm;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    public class QuerySourceListModel
    {
        private IEnumerable<QuerySource> _querySources;
        public IEnumerable<QuerySource> QuerySources { get { return this._querySources; } set { this._querySources = value; } }
    }
}
