/*
 * Administers integration data sources and lets a user preview one source's output as XML. The
 * list page combines data sources, connections and command types. Get, Save and Delete serve the
 * page as JSON: Save stamps the current user and time, and Delete reuses Save after marking the
 * record cancelled. GetXml opens the database, asks for the named source's data with a translated
 * query string, and closes it again, rendering either the XML or a formatted error page through
 * the same viewer model.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

using Lannera.Afx.Integration;
using Lannera.Afx.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.Integration;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.Integration
{
    public class IntegrationDataSourceController : Controller<IntegrationDatabase>
    {
        public IntegrationDataSourceController() : base(new IntegrationDatabase()) { }

        public ActionResult List()
        {
            var model = new DataSourceListModel()
            {
                DataSources = Database.GetDataSources(), 
                Connections = Database.GetConnections(), 
                CommandTypes = Database.GetCommandTypes() 
            };

            return View("~/Views/AfxAdmin/Integration/IntegrationDataSource/List.cshtml", model);
        }

        /// <summary>
        /// Error page template with six format slots: the outer exception's message, source and
        /// stack trace fill 0 to 2, and the inner exception's fill 3 to 5.
        /// </summary>
        private const string BaseErrorHtml = "<html xmlns='http://www.w3.org/1999/xhtml'><head runat='server'><title></title></head><body style='background: #EFEFEF none;'><center><div style='width: 900px; border: 1px solid #2B5B9F; padding: 10px; margin: 10px; background: #FFFFFF none; text-align: left'><h1>Unexpected Error</h1></div><div style='width: 900px; border: 1px solid #2B5B9F; padding: 10px; margin: 10px; background: #FFFFFF none; text-align: left'><h2>Outer Exception</h2><p><b>Error:</b>&nbsp;{0}<br /><b>Source:</b>&nbsp;{1}<br /></p><p><b>Stack Trace:</b><br />{2}</p></div><div style='width: 900px; border: 1px solid #2B5B9F; padding: 10px; margin: 10px; background: #FFFFFF none; text-align: left'><h2>Inner Exception</h2><p><b>Error:</b>&nbsp;{3}<br /><b>Source:</b>&nbsp;{4}<br /></p><p><b>Stack Trace:</b><br />{5}</p></div></center></body></html>";
        /// <summary>
        /// Returns the viewer view in both outcomes; the model's IsError flag tells the view which
        /// text to show.
        /// </summary>
        public ActionResult GetXml(string dataSourceName, string queryString)
        {
            var sXML = "";
            var sError = "";

            try
            {
                Database.Open();
                // The compact query string is turned into URL form, with commas becoming
                // ampersands and colons becoming equals signs, so id:5,type:a becomes id=5&type=a.
                // A null queryString throws here, inside the try, and ends as the error page.
                sXML = Database.GetData(dataSourceName, queryString.Replace(",", "&").Replace(":", "=")).ToString();
            }
            catch (global::System.Exception oException)
            {
                // Every value is HTML-encoded before it goes into the template; with no inner
                // exception, its three slots are left empty.
                sError = string.Format(BaseErrorHtml, HttpUtility.HtmlEncode(oException.Message), HttpUtility.HtmlEncode(oException.Source), HttpUtility.HtmlEncode(oException.StackTrace), (oException.InnerException != null) ? HttpUtility.HtmlEncode(oException.InnerException.Message) : "", (oException.InnerException != null) ? HttpUtility.HtmlEncode(oException.InnerException.Source) : "", (oException.InnerException != null) ? HttpUtility.HtmlEncode(oException.InnerException.StackTrace) : "");
            }
            finally
            {
                // Close runs whether GetData succeeded or threw.
                Database.Close();
            }

            const string sViewName = "~/Views/AfxAdmin/Integration/IntegrationDataSource/DataSourceXmlViewer.cshtml";

            // IsError is true only when the catch block built an error page.
            var model = new DataSourceXmlViewerModel()
            {
                Xml = sXML,
                ErrorMessage = sError,
                IsError = (sError.Length > 0)
            };

            return View(sViewName, model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            var query = Database.GetDataSources();
            return Json(query);
        }

        [HttpPost]
        public JsonResult Get(long id)
        {
            // A blank source takes Database.NewID narrowed to int, with empty text fields.
            var entity = id != Database.NewID ? Database.GetDataSource(id) : new DataSource { DataSourceID = (int)Database.NewID, DataSourceName = string.Empty, RequestQuery = string.Empty, RequestHeaders = string.Empty, EntitySchema = string.Empty };
            // Only the request query and the entity schema are HTML-encoded; the request headers
            // go out as stored.
            entity.RequestQuery = HttpUtility.HtmlEncode(entity.RequestQuery);
            entity.EntitySchema = HttpUtility.HtmlEncode(entity.EntitySchema);
            return Json(entity);
        }

        [HttpPost]
        public JsonResult Save(DataSource value)
        {
            bool success = true;
            string message = null;

            try
            {
                value.UpdatedDate = DateTime.Now;
                value.UpdatedByID = Profile.UserID;

                // Updated stamps are set on every save; created stamps and Insert apply only when
                // the ID equals Database.NewID.
                if (value.DataSourceID == Database.NewID)
                {
                    value.CreatedDate = DateTime.Now;
                    value.CreatedByID = Profile.UserID;

                    Database.Insert(value);
                }
                else
                {
                    Database.Update(value);
                }

                Database.Save();
            }
            catch (Exception oException)
            {
                success = false;
                message = (oException.Message.Contains("Cannot insert duplicate key")) ? "The data source you are trying to save already exists" : oException.Message;
            }

            return Json(new { Success = success, Message = message });
        }

        [HttpPost]
        public JsonResult Delete(DataSource value)
        {
            // Delete is a cancel: it sets IsCancelled and returns whatever Save reports.
            value.IsCancelled = true;

            return Save(value);
        }
    }
}
