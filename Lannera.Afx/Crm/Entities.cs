/*
 * Row types for the crm schema. Database maps each class to crm.<lower-cased class name> and each
 * settable simple-typed property to a column of the same name.
 */
namespace Lannera.Afx.Crm
{
   using System;
   using System.ComponentModel.DataAnnotations;
   using System.Web.Mvc;

   /// <summary>A message sent to a recipient, made from a template.</summary>
   public class Message
   {
      /// <summary>
      /// With no DatabaseGenerated attribute, an insert leaves this key out and sets it from the
      /// value the INSERT returns.
      /// </summary>
      [Key]
      public long MessageID { get; set; }

      public short MessageTypeID { get; set; }

      public long MessageTemplateID { get; set; }

      public string Recipient { get; set; }

      /// <summary>
      /// Message has no IsCancelled, so listing messages applies no cancelled filter.
      /// </summary>
      public DateTime MessageDate { get; set; }
   }

   public class MessageTemplate
   {
      [Key]
      public long MessageTemplateID { get; set; }

      public short MessageTypeID { get; set; }

      public string Subject { get; set; }

      /// <summary>
      /// AllowHtml lets MVC model binding accept markup in this property instead of rejecting the
      /// request.
      /// </summary>
      [AllowHtml]
      public string Message { get; set; }

      public bool IsCancelled { get; set; }
   }

   public class MessageType
   {
      [Key]
      public short MessageTypeID { get; set; }

      public string Description { get; set; }

      public bool IsCancelled { get; set; }
   }

   public class QuerySource
   {
      [Key]
      public short QuerySourceID { get; set; }

      public string Description { get; set; }

      public bool IsCancelled { get; set; }
   }

   public class QueryStatus
   {
      [Key]
      public short QueryStatusID { get; set; }

      public string Description { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>A kind of query, and the role that handles it.</summary>
   public class QueryType
   {
      [Key]
      public short QueryTypeID { get; set; }

      public string Description { get; set; }

      public short RoleID { get; set; }

      public bool IsCancelled { get; set; }
   }
}
