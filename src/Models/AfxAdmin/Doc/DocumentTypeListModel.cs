/*
 * Carries the document types for the document type list view, exposed as a settable property over
 * a backing field.
 */
using System.Collections.Generic;

using Lannera.Afx.Integration;
using Lannera.Afx.Doc;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc
{
    public class DocumentTypeListModel
    {
        private IEnumerable<DocumentType> _documentTypes;
        public IEnumerable<DocumentType> DocumentTypes { get { return this._documentTypes; } set { this._documentTypes = value; } }
    }
}
