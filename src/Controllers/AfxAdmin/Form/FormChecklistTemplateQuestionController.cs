/*
 * Manages checklist template questions: a list page, JSON endpoints to fetch, save and soft-delete
 * single questions, and a list that can be filtered by template. A null templateId means every
 * question, and a value limits the results to that template's questions. NewID from the
 * FormDatabase marks an unsaved question, so Get returns a blank record carrying it and Save
 * inserts when it sees it and updates otherwise. Failures come back as a Success/Message pair.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Form
{
    using global::System;
    using global::System.Linq;
    using global::System.Web.Mvc;

    using Lannera.Afx.Admin.Web.Models.AfxAdmin.Form;
    using Lannera.Afx.ComponentModel;
    using Lannera.Afx.Form;
    using Lannera.Afx.Mvc;

    public class FormChecklistTemplateQuestionController : Controller<FormDatabase>
    {
        public FormChecklistTemplateQuestionController() : base(new FormDatabase())
        {
        }

        public ActionResult List(long? templateId = null)
        {
            // The questions depend on the filter, but templates and capture fields are always
            // loaded in full, so the page has every option whichever template is selected.
            var checklistTemplateQuestions = new ChecklistTemplateQuestionListModel
            {
                ChecklistTemplateQuestions = templateId == null
                                                 ? this.Database.GetChecklistTemplateQuestions()
                                                 : this.Database.GetChecklistTemplateQuestionsByTemplate(
                                                     templateId.Value),
                ChecklistTemplates = this.Database.GetChecklistTemplates(),
                CaptureFields = this.Database.GetCaptureFields()
            };

            return this.View("~/Views/AfxAdmin/Form/FormChecklistTemplateQuestion/List.cshtml", checklistTemplateQuestions);
        }

        [HttpPost]
        public JsonResult GetList(long? templateId = null)
        {
            // Uses the same null-means-all rule as List, so the page can refresh its grid without
            // a reload. For example, templateId 5 returns only that template's questions.
            var checklistTemplateQuestions = templateId == null
                                                 ? this.Database.GetChecklistTemplateQuestions()
                                                 : this.Database.GetChecklistTemplateQuestionsByTemplate(
                                                     templateId.Value);
            return this.Json(checklistTemplateQuestions);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            var checklistTemplateQuestion = id != this.Database.NewID
                                              ? this.Database.GetChecklistTemplateQuestion(id)
                                              : new ChecklistTemplateQuestion { ChecklistTemplateQuestionID = (short)this.Database.NewID, Question = string.Empty };

            return this.Json(checklistTemplateQuestion);
        }

        [HttpPost]
        public JsonResult Save(ChecklistTemplateQuestion value)
        {
            var success = true;
            string message = null;
            try
            {
                // The comparison with NewID alone decides between Insert and Update, and both are
                // only staged until Save below.
                if (value.ChecklistTemplateQuestionID == this.Database.NewID)
                {
                    this.Database.Insert(value);
                }
                else
                {
                    this.Database.Update(value);
                }
                this.Database.Save();
            }
            catch (Exception ex)
            {
                // A duplicate-key failure is turned into a readable sentence, and other errors
                // pass through with their own text.
                message = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The checklist template question you are trying to save already exists"
                              : ex.Message;
                success = false;
            }

            return this.Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(ChecklistTemplateQuestion value)
        {
            // Deletion is a soft delete: IsCancelled is set, and the record is written through
            // Save like any other change.
            value.IsCancelled = true;
            return this.Save(value);
        }
    }
}
