/*
 * Holds the document MIME types given to the list view.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Doc;

    public class DocumentMimeTypeListModel
    {
        public IEnumerable<DocumentMimeType> DocumentMimeTypes { get; set; }
    }
}
