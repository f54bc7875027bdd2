/*
 * Serves the CRM message admin screens: a list page showing the last 30 days, an HTML preview of a
 * stored template, and JSON endpoints the page calls to reload, fetch and save messages. Every
 * action works through the CrmDatabase passed to the base controller. Its NewID value marks a
 * message that is not yet stored, so Get hands out a blank record carrying it and Save uses it to
 * choose insert over update.
 */
namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Crm
{
    using global::System;
    using global::System.Linq;
    using global::System.Web.Mvc;

    using Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm;
    using Lannera.Afx.ComponentModel;
    using Lannera.Afx.Crm;
    using Lannera.Afx.Mvc;

    public class CrmMessageController : Controller<CrmDatabase>
    {
        public CrmMessageController() : base(new CrmDatabase())
        {
        }

        public ActionResult List()
        {
            // The window runs from midnight 30 days back to midnight today, both taken from
            // DateTime.Today, and GetList lets the page ask for any other range.
            var messages = new MessageListModel { Messages = this.Database.GetMessages(DateTime.Today.AddDays(-30), DateTime.Today) };
            return this.View("~/Views/AfxAdmin/Crm/CrmMessage/List.cshtml", messages);
        }

        public ActionResult GetMessageHtml(long messageID)
        {
            var template = this.Database.GetMessageTemplate(messageID);
            // Reuses RenderMessageHtml, so a stored template and ad hoc subject and body text
            // share one viewer page.
            return this.RenderMessageHtml(template.Subject, template.Message);
        }

        public ActionResult RenderMessageHtml(string subject, string message)
        {
            const string View = "~/Views/AfxAdmin/Crm/CrmMessage/MessageHtmlViewer.cshtml";
            var messageHtmlModel = new MessageHtmlViewerModel
                                       {
                                           Title = subject,
                                           Html = message
                                       };

            return this.View(View, messageHtmlModel);
        }

        [HttpPost]
        public JsonResult GetList(DateTime dateFrom, DateTime dateTo)
        {
            var messages = this.Database.GetMessages(dateFrom, dateTo);
            return this.Json(messages, JsonSerializerOptions.ExcludeAllReferenceEntities);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            var message = id != this.Database.NewID
                                ? this.Database.GetMessage(id)
                                : new Lannera.Afx.Crm.Message() { MessageID = this.Database.NewID };

            return this.Json(message, JsonSerializerOptions.ExcludeAllReferenceEntities);
        }

        [HttpPost]
        public JsonResult Save(Lannera.Afx.Crm.Message value)
        {
            var success = true;
            string message = null;
            try
            {
                // Only the key decides the branch: a posted message with NewID is inserted, any
                // other key updates the existing row, and nothing is written until Save below.
                if (value.MessageID == this.Database.NewID)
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
                // A duplicate-key failure gets a friendly sentence, and any other error text goes
                // back as it is, with Success false in both cases.
                message = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The message you are trying to save already exists"
                              : ex.Message;
                success = false;
            }

            return this.Json(new { Success = success, Message = message });
        }
    }
}
