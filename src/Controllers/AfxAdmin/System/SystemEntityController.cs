namespace Lannera.Afx.Admin.Web.Controllers.AfxAdmin.System
{
    using global::System;
    using global::System.Linq;
    using global::System.Web.Mvc;

    using Lannera.Afx.Admin.Web.Models.AfxAdmin.System;
    using Lannera.Afx.Mvc;
    using Lannera.Afx.Sys;

    /// <summary>
    /// Admin controller for system entities. Each action reads or writes through SysDatabase.
    /// </summary>
    public class SystemEntityController : Controller<SysDatabase>
    {
        public SystemEntityController() : base(new SysDatabase())
        {
        }

        /// <summary>
        /// Retrieve system entities
        /// </summary>
        /// <returns>
        /// SystemEntity List view
        /// </returns>
        public ActionResult List()
        {
            var entities = new EntityListModel
                {
                    Entities = this.Database.GetEntities()
                };

            return this.View("~/Views/AfxAdmin/System/SystemEntity/List.cshtml", entities);
        }


        [HttpPost]
        public JsonResult GetList()
        {
            // Same data as the List page, returned as JSON so the client can refresh without a
            // full reload.
            var entities = this.Database.GetEntities();

            return this.Json(entities);
        }

        /// <summary>
        /// Get entity.
        /// </summary>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// Information about the entity.
        /// </returns>
        [HttpPost]
        public JsonResult Get(long id)
        {
            var entity = id != this.Database.NewID
                             ? this.Database.GetEntity(id)
                             : new Entity { EntityID = (int)this.Database.NewID, EntityName = string.Empty, EntityTableName = string.Empty, EntityKey = string.Empty, EntityViewName = string.Empty};

            return this.Json(entity);
        }

        /// <summary>
        /// Save entity.
        /// </summary>
        /// <param name="value">
        /// Entity to be saved.
        /// </param>
        /// <returns>
        /// Whether the operation succeded and an error message.
        /// </returns>
        [HttpPost]
        public JsonResult Save(Entity value)
        {
            var success = true;
            string message = null;
            try
            {
                // An EntityID equal to NewID is inserted, and any other value is updated. The
                // change is committed by the Save call that follows.
                if (value.EntityID == this.Database.NewID)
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
                // Only messages containing the duplicate-key text get the friendly wording. Other
                // messages reach the client as they are.
                message = ex.Message.Contains("Cannot insert duplicate key")
                              ? "The entity you are trying to save already exists"
                              : ex.Message;
                success = false;
            }

            return this.Json(new { Success = success, Message = message });
        }

        /// <summary>
        /// Delete entity by setting IsCancelled flag to true.
        /// </summary>
        /// <param name="value">
        /// Entity to be deleted.
        /// </param>
        /// <returns>
        /// Whether the operation succeded and an error message.
        /// </returns>
        [HttpPost]
        public JsonResult Delete(Entity value)
        {
            value.IsCancelled = true;
            return this.Save(value);
        }
    }
}
