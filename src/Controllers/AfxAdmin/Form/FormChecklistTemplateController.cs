namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Form
{
   using global::System;
   using global::System.Linq;
   using global::System.Web.Mvc;
   using Lannera.Afx.Admin.Web.Models.AfxAdmin.Form;
   using Lannera.Afx.Form;

   /// <summary>
   /// Defines the FormChecklistTemplateController type.
   /// </summary>
   public class FormChecklistTemplateController : Mvc.Controller<FormDatabase>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="FormChecklistTemplateController"/> class.
      /// </summary>
      public FormChecklistTemplateController()
         : base(new FormDatabase())
      {
      }

      /// <summary>
      /// The list view action.
      /// </summary>
      /// <returns>The list view view result.</returns>
      public ActionResult List()
      {
         var model = new ChecklistTemplateListModel
         {
            ChecklistTemplates = Database.GetChecklistTemplates(), 
            ChecklistTemplateStatuses = Database.GetChecklistTemplateStatuses(),
            ChecklistEntities = Database.GetChecklistEntities()
         };

         return View("~/Views/AfxAdmin/Form/FormChecklistTemplate/List.cshtml", model);
      }

      /// <summary>
      /// The QuestionList view action.
      /// </summary>
      /// <returns>The QuestionList view view result.</returns>
      public ActionResult QuestionList(long? templateId = null)
      {
         // Delegates to the question controller, so the question list page can also be reached
         // from the template screen; that controller's own database and view path are used.
         return new FormChecklistTemplateQuestionController().List(templateId);
      }
      
      /// <summary>
      /// The get list of templates action.
      /// </summary>
      /// <returns>The get list of templates view result.</returns>
      [HttpPost]
      public JsonResult GetList()
      {
         var value = Database.GetChecklistTemplates();
         return Json(value);
      }

      /// <summary>
      /// The get questions list of a template action.
      /// </summary>
      /// <returns>The get questions list of a template view result.</returns>
      [HttpPost]
      public JsonResult GetQuestionList(long id)
      {
         var value = Database.GetChecklistTemplateQuestionsByTemplate(id);
         return Json(value);
      }
  
      /// <summary>
      /// The get action for an ChecklistTemplate.
      /// </summary>
      /// <param name="id">The id used to retrieve the ChecklistTemplate.</param>
      /// <returns>The GetById view result.</returns>
      [HttpPost]
      public JsonResult Get(long id)
      {
         // An id equal to Database.NewID means "new record": a blank template is returned without
         // touching the database, so the client form can start from the same JSON shape as an
         // existing one.
         var value = id != Database.NewID
                     ? Database.GetChecklistTemplate(id)
                     : new ChecklistTemplate
                     {
                        ChecklistTemplateID = Database.NewID,
                        ChecklistTitle = string.Empty
                     };

         return Json(value);
      }

      /// <summary>
      /// The save or update action for an ChecklistTemplate.
      /// </summary>
      /// <param name="value">The ChecklistTemplate to save.</param>
      /// <returns>The Save view result.</returns>
      [HttpPost]
      public JsonResult Save(ChecklistTemplate value)
      {
         var result = true;
         string errorMessage = null;

         try
         {
            // The id sent back by the client decides insert versus update; a template fetched
            // through Get with NewID keeps that id until it is first saved.
            if (value.ChecklistTemplateID == Database.NewID)
            {
               Database.Insert(value);
            }
            else
            {
               Database.Update(value);
            }

            // Nothing reaches the database until Save; an exception from Insert, Update or Save is
            // caught below and returned as an error.
            Database.Save();
         }
         catch (Exception ex)
         {
            result = false;
            // Duplicate key failures are detected by matching the text of the exception message,
            // so they only get the friendly wording while that text appears in the message.
            errorMessage = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The checklist template you are trying to save already exists"
                              : ex.Message;
         }

         // Failures never surface as an HTTP error; the client must check result and errorMessage.
         return Json(new { result, errorMessage });
      }
   
      /// <summary>
      /// The delete action for an ChecklistTemplate.
      /// </summary>
      /// <param name="value">The ChecklistTemplate to delete.</param>
      /// <returns>The Delete view result.</returns>
      [HttpPost]
      public JsonResult Delete(ChecklistTemplate value)
      {
         // Delete is a soft cancel: the posted template is flagged IsCancelled and saved through
         // the same insert or update path, so all other posted fields are written as well.
         value.IsCancelled = true;
         return Save(value);
      }
   }
}
