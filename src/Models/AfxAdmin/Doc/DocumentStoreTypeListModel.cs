/*
 * Carries the document store types that the List action fetches and hands to its view.
 */
using System.Collections.Generic;
using Lannera.Afx.Doc;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Doc
{
  public class DocumentStoreTypeListModel
  {
    public IEnumerable<DocumentStoreType> DocumentStoreTypes { get; set; }
  }
}
