/*
 * Bundles document store locations with the store types and authentication types that the location
 * list view needs alongside them.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Doc;

    public class DocumentStoreLocationListModel
    {
        public IEnumerable<DocumentStoreLocation> DocumentStoreLocations { get; set; }

        public IEnumerable<DocumentStoreType> DocumentStoreTypes { get; set; }

        public IEnumerable<DocAuthType> DocAuthTypes { get; set; }
    }
}
