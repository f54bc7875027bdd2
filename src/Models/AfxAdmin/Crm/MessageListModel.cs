namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Crm;

   /// <summary>
   /// Defines the MessageListModel type.
   /// </summary>
   public class MessageListModel
   {
      /// <summary>Gets or sets the Message list value</summary>
      public IEnumerable<Message> Messages { get; set; }
   }
}
