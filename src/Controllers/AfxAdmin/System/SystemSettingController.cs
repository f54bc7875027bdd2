/*
 * Administers system settings, which are keyed by name rather than a numeric ID: List renders them
 * and the POST actions return JSON. Get returns a blank setting for a null or empty name and
 * HTML-encodes the value before sending it. Save looks the name up first to choose between insert
 * and update, then commits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Lannera.Afx.Admin.Web.Models.AfxAdmin.System;
using Lannera.Afx.Sys;

namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.System
{
    public class SystemSettingController : Lannera.Afx.Mvc.Controller<SysDatabase>
    {
        public SystemSettingController()
            : base(new SysDatabase())
        {
        }

        public ActionResult List()
        {
            var model = new SettingListModel
            {
                Settings = Database.GetSettings()
            };
            return View("~/Views/AfxAdmin/System/SystemSetting/List.cshtml", model);
        }

        [HttpPost]
        public JsonResult GetList()
        {
            IQueryable<Setting> values = Database.GetSettings();
            return Json(values);
        }

        [HttpPost]
        public JsonResult Get(string id)
        {
            // A null or empty id yields a blank setting with an empty name and value.
            Setting value = (!string.IsNullOrEmpty(id))
                                ? Database.GetSetting(id)
                                : new Setting
                                      {
                                          SettingName = string.Empty,
                                          SettingValue = string.Empty
                                      };

            // Encoding applies only to this response, so a value of a<b is sent as a&lt;b. This
            // action does not call Save.
            value.SettingValue = HttpUtility.HtmlEncode(value.SettingValue);
            return Json(value);
        }

        [HttpPost]
        public JsonResult Save(Setting value)
        {
            bool success = true;
            string message = null;
            try
            {
                // A name that no setting has yet means insert; any other name updates the existing setting.
                if (Database.GetSetting(value.SettingName) == null)
                {
                    Database.Insert(value);
                }
                else
                {
                    Database.Update(value);
                }
                // Commits whichever of Insert or Update ran. A failure here lands in the catch
                // below.
                Database.Save();
            }
            catch (global::System.Exception ex)
            {
                success = false;
                message = (ex.Message.Contains("Cannot insert duplicate key"))
                              ? "The setting you are trying to save already exists"
                              : ex.Message;
            }
            return Json(new {Success = success, Message = message});
        }

        [HttpPost]
        public JsonResult Delete(Setting value)
        {
            // Save's name lookup decides the path: a known name is updated as cancelled, and an
            // unknown one is inserted already cancelled.
            value.IsCancelled = true;
            return Save(value);
        }
    }
}
