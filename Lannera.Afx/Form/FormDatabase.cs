/*
 * Reads and saves the form schema through the shared Database helpers. A layout's row sits in
 * form.layout and each of its data source links in form.layoutdatasource. GetLayout joins them
 * back together, and SaveLayoutAndDataSources rewrites both in one transaction.
 */
namespace Lannera.Afx.Form
{
   using System.Collections.Generic;
   using System.Linq;
   using Lannera.Afx.ComponentModel;
   using Lannera.Afx.Integration;

   public class FormDatabase : Database
   {
      public IQueryable<ChecklistTemplate> GetChecklistTemplates()
      {
         return this.List<ChecklistTemplate>();
      }

      public ChecklistTemplate GetChecklistTemplate(long id)
      {
         return this.Get<ChecklistTemplate>(id);
      }

      public IQueryable<ChecklistTemplateStatus> GetChecklistTemplateStatuses()
      {
         return this.List<ChecklistTemplateStatus>();
      }

      public IQueryable<ChecklistEntity> GetChecklistEntities()
      {
         return this.List<ChecklistEntity>();
      }

      public IQueryable<ChecklistTemplateQuestion> GetChecklistTemplateQuestions()
      {
         return this.List<ChecklistTemplateQuestion>();
      }

      /// <summary>Gets the questions of one checklist template.</summary>
      public IQueryable<ChecklistTemplateQuestion> GetChecklistTemplateQuestionsByTemplate(long id)
      {
         return this.List<ChecklistTemplateQuestion>("checklisttemplateid = @id", new { id });
      }

      public ChecklistTemplateQuestion GetChecklistTemplateQuestion(long id)
      {
         return this.Get<ChecklistTemplateQuestion>(id);
      }

      public IQueryable<CaptureField> GetCaptureFields()
      {
         return this.List<CaptureField>();
      }

      public IQueryable<Layout> GetLayouts()
      {
         return this.List<Layout>();
      }

      /// <summary>Gets a layout with the data sources it is linked to.</summary>
      public Layout GetLayout(long id)
      {
         var layout = this.Get<Layout>(id);
         // A missing layout returns null without querying any links.
         if (layout != null)
         {
            // This runs on its own connection unless Open was called, and it does not check
            // whether the linked data sources are cancelled.
            layout.DataSources = this.Query<DataSource>("SELECT d.* FROM integration.datasource d JOIN form.layoutdatasource l ON l.datasourceid = d.datasourceid WHERE l.layoutid = @id", new { id }).ToList();
         }

         return layout;
      }

      /// <summary>Stamps, inserts or updates a layout, and replaces its links to data sources.</summary>
      public void SaveLayoutAndDataSources(Layout layout, long userID)
      {
         // The layout is new when its key is 0. The links delegate runs after Write, so a new
         // layout's key is the one the insert returned. Dapper runs the link insert once per
         // element and not at all for none, so an empty or null list just removes every link. For
         // example, a new layout with data sources 3 and 7 gets key 12, the delete finds nothing,
         // and rows (12, 3) and (12, 7) are inserted.
         this.SaveWithLinks(layout, layout.LayoutID == this.NewID, userID, "DELETE FROM form.layoutdatasource WHERE layoutid = @LayoutID", "INSERT INTO form.layoutdatasource (layoutid, datasourceid) VALUES (@LayoutID, @DataSourceID)", () => (layout.DataSources ?? new List<DataSource>()).Select(d => new { layout.LayoutID, d.DataSourceID }));

      }
   }
}
