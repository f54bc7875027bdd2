/*
 * Row types for the form schema, each mapped by Database to form.<lower-cased class name>. Only
 * settable properties of simple column types are written, and keys come back from the insert.
 */
namespace Lannera.Afx.Form
{
   using System.Collections.Generic;
   using System.ComponentModel.DataAnnotations;
   using System.Web.Mvc;
   using Lannera.Afx.ComponentModel;
   using Lannera.Afx.Integration;

   public class ChecklistTemplate
   {
      [Key]
      public long ChecklistTemplateID { get; set; }

      public string ChecklistTitle { get; set; }

      public short ChecklistTemplateStatusID { get; set; }

      public int EntityID { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>
   /// This type has no IsCancelled, so listing statuses returns every row; CaptureField is the
   /// same.
   /// </summary>
   public class ChecklistTemplateStatus
   {
      [Key]
      public short ChecklistTemplateStatusID { get; set; }

      public string Description { get; set; }
   }

   /// <summary>A system entity that a checklist can be kept for.</summary>
   public class ChecklistEntity
   {
      [Key]
      public int EntityID { get; set; }

      public string EntityName { get; set; }

      public bool IsCancelled { get; set; }
   }

   public class ChecklistTemplateQuestion
   {
      [Key]
      public short ChecklistTemplateQuestionID { get; set; }

      public long ChecklistTemplateID { get; set; }

      public string Question { get; set; }

      public short CaptureFieldID { get; set; }

      public bool IsCancelled { get; set; }
   }

   /// <summary>The kind of field that captures a question's answer.</summary>
   public class CaptureField
   {
      [Key]
      public short CaptureFieldID { get; set; }

      public string Description { get; set; }
   }

   /// <summary>A form's markup and scripts, and the data sources it reads.</summary>
   public class Layout : AuditedEntity
   {
      /// <summary>
      /// Layout inherits the created and updated stamps and IsCancelled from AuditedEntity, and
      /// SaveWithLinks sets the stamps before writing.
      /// </summary>
      [Key]
      public long LayoutID { get; set; }

      public string Title { get; set; }

      /// <summary>
      /// AllowHtml on this and the three script properties lets MVC model binding accept markup and
      /// script text.
      /// </summary>
      [AllowHtml]
      public string Html { get; set; }

      [AllowHtml]
      public string ScriptUi { get; set; }

      [AllowHtml]
      public string ScriptValidation { get; set; }

      [AllowHtml]
      public string ScriptEvents { get; set; }

      /// <summary>
      /// This list is not a column type, so Write skips it. FormDatabase.GetLayout fills it from
      /// form.layoutdatasource, and SaveLayoutAndDataSources writes it back as link rows.
      /// </summary>
      public List<DataSource> DataSources { get; set; }
   }
}
