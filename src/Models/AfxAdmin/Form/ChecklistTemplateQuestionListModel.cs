namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Form
{
   using global::System.Collections.Generic;
   using Lannera.Afx.Form;

   /// <summary>
   /// Defines the ChecklistTemplateQuestionListModel type.
   /// </summary>
   public class ChecklistTemplateQuestionListModel
   {
      /// <summary>Gets or sets the ChecklistTemplateQuestion list value</summary>
      public IEnumerable<ChecklistTemplateQuestion> ChecklistTemplateQuestions { get; set; }
      /// <summary>
      /// Templates to choose from when editing a question.
      /// </summary>
      public IEnumerable<ChecklistTemplate> ChecklistTemplates { get; set; }
      /// <summary>
      /// Capture fields to choose from when editing a question.
      /// </summary>
      public IEnumerable<CaptureField> CaptureFields { get; set; }
   }
}
