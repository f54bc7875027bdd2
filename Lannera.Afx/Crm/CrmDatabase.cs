/*
 * Reads the CRM schema's tables through the shared Database helpers. List builds a SELECT on
 * crm.<lower-cased type name> and skips cancelled rows of types that have IsCancelled, Get looks a
 * row up by its [Key], and Query runs hand-written SQL. Each call opens and closes its own
 * connection unless Open was called first.
 */
namespace Lannera.Afx.Crm
{
   using System;
   using System.Linq;
   using Lannera.Afx.ComponentModel;

   public class CrmDatabase : Database
   {
      /// <summary>Gets the messages dated from the first day to the last, both included.</summary>
      public IQueryable<Message> GetMessages(DateTime from, DateTime to)
      {
         // The upper bound is the day after to, exclusive, so from 1 Mar 09:30 to 3 Mar 14:00
         // reads 1 Mar 00:00 up to but not including 4 Mar 00:00, newest first.
         return this.List<Message>("messagedate >= @from AND messagedate < @to ORDER BY messagedate DESC", new { from = from.Date, to = to.Date.AddDays(1) });
      }

      public Message GetMessage(long id)
      {
         return this.Get<Message>(id);
      }

      /// <summary>Gets the template that a message was made from.</summary>
      public MessageTemplate GetMessageTemplate(long messageID)
      {
         // This bypasses List, so a cancelled template is still returned; the result is null when
         // no message has this key.
         return this.Query<MessageTemplate>("SELECT t.* FROM crm.messagetemplate t JOIN crm.message m ON m.messagetemplateid = t.messagetemplateid WHERE m.messageid = @messageID", new { messageID }).FirstOrDefault();
      }

      public IQueryable<MessageTemplate> GetMessageTemplates()
      {
         return this.List<MessageTemplate>();
      }

      public IQueryable<MessageType> GetMessageTypes()
      {
         return this.List<MessageType>();
      }

      public IQueryable<QuerySource> GetQuerySources()
      {
         return this.List<QuerySource>();
      }

      public QuerySource GetQuerySource(long id)
      {
         return this.Get<QuerySource>(id);
      }

      public IQueryable<QueryStatus> GetQueryStatuses()
      {
         return this.List<QueryStatus>();
      }

      public IQueryable<QueryType> GetQueryTypes()
      {
         return this.List<QueryType>();
      }

      public QueryType GetQueryType(long id)
      {
         return this.Get<QueryType>(id);
      }
   }
}
