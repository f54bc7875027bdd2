/*
 * Carries form layouts together with the data sources that the layout list view shows alongside
 * them.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Form
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Form;
    using Lannera.Afx.Integration;

    public class LayoutListModel
    {
        public IEnumerable<Layout> Layouts { get; set; }

        public IEnumerable<DataSource> DataSources { get; set; }
    }
}
