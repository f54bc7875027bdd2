namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
   /// <summary>
   /// Defines the MessageTemplateHtmlViewerModel type.
   /// </summary>
   public class MessageTemplateHtmlViewerModel
   {
      /// <summary>
      /// Plain fields filled by the caller: Title for the heading, Html as the template markup to
      /// show.
      /// </summary>
      public string Title;
      public string Html;
   }
}
