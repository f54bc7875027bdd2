/*
 * Reads the framework's entity kinds and settings through the Database base class. A setting is
 * fetched by its name, which is its key, rather than by a number.
 */
namespace Lannera.Afx.Sys
{
   using System.Linq;
   using Lannera.Afx.ComponentModel;

   public class SysDatabase : Database
   {
      public IQueryable<Entity> GetEntities()
      {
         return this.List<Entity>();
      }

      public Entity GetEntity(long id)
      {
         return this.Get<Entity>(id);
      }

      public IQueryable<Setting> GetSettings()
      {
         return this.List<Setting>();
      }

      public Setting GetSetting(string name)
      {
         return this.Get<Setting>(name);
      }
   }
}
