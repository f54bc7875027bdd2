/*
 * Bundles data sources with the command types and connections that the data source list view
 * needs.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Integration;

    public class DataSourceListModel
    {
        public IEnumerable<DataSource> DataSources { get; set; }

        public IEnumerable<CommandType> CommandTypes { get; set; }

        public IEnumerable<Connection> Connections { get; set; }

        public string ParameterIdentifier
        {
            // A fixed "@" prefix that the view can use to mark query parameters.
            get { return "@"; }
        }
    }
}
