namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration
{
   /// <summary>
   /// Defines the DataSourceXmlViewerModel type.
   /// </summary>
   public class DataSourceXmlViewerModel
   {
      /// <summary>
      /// Plain fields rather than properties; the view reads Xml, or ErrorMessage when IsError is
      /// set.
      /// </summary>
      public string Xml;
      public bool IsError;
      public string ErrorMessage;
   }
}
