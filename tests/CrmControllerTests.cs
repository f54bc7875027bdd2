/*
 * Exercises the CRM admin controllers against the database. Messages are saved through
 * CrmMessageController and then listed by date or opened as HTML. Templates, message types, query
 * statuses, query sources and query types are saved beside them and must show up in their
 * controllers' lists. The Setup helpers read a named member of each JSON result and the model of
 * each view.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.Linq;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;
   using Lannera.Afx.Crm;
   using Xunit;
   using static Setup;

   public class CrmControllerTests
   {
      private readonly CrmMessageController messages = new CrmMessageController();

      /// <summary>
      /// Saves a message of type 1 with the given date and template, and asserts that the save
      /// reported Success, so a failing save stops the test here. Callers then use the returned
      /// message's MessageID.
      /// </summary>
      private Message Send(DateTime date, long templateId = 1)
      {
         var message = new Message { MessageTypeID = 1, MessageTemplateID = templateId, Recipient = "ann@localhost", MessageDate = date };
         Assert.True((bool)Member(this.messages.Save(message), "Success"));
         return message;
      }

      [Fact]
      public void MessagesOutsideTheDateRangeAreLeftOut()
      {
         var recent = this.Send(DateTime.Today);
         // Forty days back lies outside the range from yesterday to today that GetList is asked
         // for. Today lies inside it.
         var old = this.Send(DateTime.Today.AddDays(-40));
         var listed = ((IQueryable<Message>)this.messages.GetList(DateTime.Today.AddDays(-1), DateTime.Today).Data).Select(m => m.MessageID).ToList();
         Assert.Contains(recent.MessageID, listed);
         Assert.DoesNotContain(old.MessageID, listed);
      }

      [Fact]
      public void TemplateIsListedAndAMessageOpensItsHtml()
      {
         var template = new MessageTemplate { Subject = NewName(), Message = "<p>Hello</p>" };
         this.messages.Database.Insert(template);
         this.messages.Database.Save();
         // The template is inserted straight through the controller's Database and Save, and then
         // must appear in the template controller's list.
         Assert.Contains(Model<MessageTemplateListModel>(new CrmMessageTemplateController().List()).MessageTemplates, t => t.MessageTemplateID == template.MessageTemplateID);
         var viewer = Model<MessageHtmlViewerModel>(this.messages.GetMessageHtml(this.Send(DateTime.Today, template.MessageTemplateID).MessageID));
         // The viewer must show the template's Subject as its title and the template's Message as
         // its HTML.
         Assert.Equal(new[] { template.Subject, template.Message }, new[] { viewer.Title, viewer.Html });
      }

      [Fact]
      public void MessageTypesAndQueryStatusesAreListed()
      {
         var type = new MessageType { Description = NewName() };
         var status = new QueryStatus { Description = NewName() };
         this.messages.Database.Insert(type);
         this.messages.Database.Insert(status);
         this.messages.Database.Save();
         Assert.Contains(Model<MessageTypeListModel>(new CrmMessageTypeController().List()).MessageTypes, t => t.MessageTypeID == type.MessageTypeID);
         Assert.Contains(Model<QueryStatusListModel>(new CrmQueryStatusController().List()).QueryStatuses, s => s.QueryStatusID == status.QueryStatusID);
      }

      [Fact]
      public void DuplicateQuerySourceIsAnsweredWithTheQuerySourceMessage()
      {
         var controller = new CrmQuerySourceController();
         Assert.Equal("The query source you are trying to save already exists", DuplicateMessage(description => controller.Save(new QuerySource { Description = description })));
      }

      [Fact]
      public void QueryTypeKeepsTheRoleThatHandlesIt()
      {
         var controller = new CrmQueryTypeController();
         var type = new QueryType { Description = NewName(), RoleID = 3 };
         Assert.True((bool)Member(controller.Save(type), "Success"));
         // Reading the type back by its new key checks that RoleID 3 was stored, not only
         // accepted.
         Assert.Equal(3, ((QueryType)controller.Get(type.QueryTypeID).Data).RoleID);
      }
   }
}
