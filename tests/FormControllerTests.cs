/*
 * Exercises the form admin controllers: checklist template questions narrowed to their template,
 * the duplicate message for questions, and saving a layout with the data sources it links to. Ask
 * saves a question with capture field 1 through the shared question controller and returns it,
 * with the key the tests read.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System.Collections.Generic;
   using System.Linq;
   using Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Form;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Form;
   using Lannera.Afx.Form;
   using Lannera.Afx.Integration;
   using Xunit;
   using static Setup;

   public class FormControllerTests
   {
      private readonly FormChecklistTemplateQuestionController questions = new FormChecklistTemplateQuestionController();

      private ChecklistTemplateQuestion Ask(long templateId, string text)
      {
         var question = new ChecklistTemplateQuestion { ChecklistTemplateID = templateId, Question = text, CaptureFieldID = 1 };
         this.questions.Save(question);
         return question;
      }

      [Fact]
      public void QuestionsAreNarrowedToTheirTemplate()
      {
         var templates = new FormChecklistTemplateController();
         var template = new ChecklistTemplate { ChecklistTitle = NewName(), ChecklistTemplateStatusID = 1, EntityID = 1 };
         // The template controller's result reports through a member named result rather than
         // Success.
         Assert.True((bool)Member(templates.Save(template), "result"));
         var question = this.Ask(template.ChecklistTemplateID, NewName());
         // A question under template 0 is saved so that both filters below have a question to
         // leave out.
         this.Ask(0, NewName());
         var expected = new[] { question.ChecklistTemplateQuestionID };
         // The template's question list and the question controller's GetList must each give
         // exactly this one question.
         Assert.Equal(expected, Model<ChecklistTemplateQuestionListModel>(templates.QuestionList(template.ChecklistTemplateID)).ChecklistTemplateQuestions.Select(q => q.ChecklistTemplateQuestionID));
         Assert.Equal(expected, ((IQueryable<ChecklistTemplateQuestion>)this.questions.GetList(template.ChecklistTemplateID).Data).Select(q => q.ChecklistTemplateQuestionID));
      }

      [Fact]
      public void DuplicateQuestionIsAnsweredWithTheQuestionMessage()
      {
         Assert.Equal("The checklist template question you are trying to save already exists", DuplicateMessage(text => this.questions.Save(new ChecklistTemplateQuestion { Question = text, CaptureFieldID = 1 })));
      }

      [Fact]
      public void SavingALayoutReplacesItsDataSourcesAndDeleteCancelsIt()
      {
         var controller = SignedIn(new FormLayoutController());
         var integration = new IntegrationDatabase();
         var read = new DataSource { DataSourceName = NewName(), RequestQuery = "SELECT 1" };
         var write = new DataSource { DataSourceName = NewName(), RequestQuery = "SELECT 2" };
         integration.Insert(read);
         integration.Insert(write);
         integration.Save();
         var layout = new Layout { Title = NewName(), DataSources = new List<DataSource> { read, write } };
         Assert.True((bool)Member(controller.Save(layout), "Success"));
         // The second save drops read. Reading back must show only write, so a save replaces the
         // links rather than adding to them.
         layout.DataSources = new List<DataSource> { write };
         controller.Save(layout);
         Assert.Equal(new[] { write.DataSourceID }, ((Layout)controller.Get(layout.LayoutID).Data).DataSources.Select(d => d.DataSourceID));
         Assert.True((bool)Member(controller.Delete(layout), "Success"));
         // After Delete, the layout must be gone from GetList.
         Assert.DoesNotContain((IQueryable<Layout>)controller.GetList().Data, l => l.LayoutID == layout.LayoutID);
      }
   }
}
