namespace Lannera.Afx.ComponentModel
{
   using System;
   using System.Collections.Generic;
   using System.ComponentModel.DataAnnotations;
   using System.ComponentModel.DataAnnotations.Schema;
   using System.Configuration;
   using System.Data;
   using System.Linq;
   using System.Reflection;
   using Dapper;
   using Npgsql;

   /// <summary>
   /// The database base that the area databases share. Insert and Update only stage an object;
   /// Save writes what is staged, in order, in one transaction.
   /// </summary>
   public abstract class Database
   {
      private readonly string connectionString;
      private readonly List<KeyValuePair<bool, object>> staged = new List<KeyValuePair<bool, object>>();
      private NpgsqlConnection connection;

      protected Database()
         : this(ConfigurationManager.ConnectionStrings["Afx"].ConnectionString)
      {
      }

      protected Database(string connectionString)
      {
         this.connectionString = connectionString;
      }

      /// <summary>Gets the key that a record carries before its first save.</summary>
      public long NewID
      {
         get { return 0; }
      }

      public void Insert(object value)
      {
         this.staged.Add(new KeyValuePair<bool, object>(true, value));
      }

      public void Update(object value)
      {
         this.staged.Add(new KeyValuePair<bool, object>(false, value));
      }

      /// <summary>Writes what Insert and Update staged, reading each object's values now.</summary>
      public void Save()
      {
         var changes = this.staged.ToList();
         this.staged.Clear();
         this.InTransaction((c, t) =>
         {
            foreach (var change in changes)
            {
               Write(c, t, change.Value, change.Key);
            }
         });
      }

      public void Open()
      {
         if (this.connection == null)
         {
            this.connection = new NpgsqlConnection(this.connectionString);
            this.connection.Open();
         }
      }

      public void Close()
      {
         if (this.connection != null)
         {
            this.connection.Dispose();
            this.connection = null;
         }
      }

      /// <summary>Gets whether a member of this type is stored in a column (and written to JSON with every option).</summary>
      public static bool IsColumnType(Type type)
      {
         type = Nullable.GetUnderlyingType(type) ?? type;
         return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(byte[]);
      }

      /// <summary>Runs work on the open connection, or on one opened for it alone.</summary>
      protected T Run<T>(Func<NpgsqlConnection, T> work)
      {
         var opened = this.connection == null;
         this.Open();
         try
         {
            return work(this.connection);
         }
         catch (PostgresException ex) when (ex.SqlState == "23505")
         {
            throw new DataException("Cannot insert duplicate key. " + ex.MessageText + " " + ex.Detail, ex);
         }
         finally
         {
            if (opened)
            {
               this.Close();
            }
         }
      }

      protected void InTransaction(Action<NpgsqlConnection, IDbTransaction> work)
      {
         this.Run(c =>
         {
            using (var transaction = c.BeginTransaction())
            {
               work(c, transaction);
               transaction.Commit();
            }

            return 0;
         });
      }

      /// <summary>Stamps and writes an entity, then replaces its links: deleteLinks runs with the entity, insertLink once a link.</summary>
      protected void SaveWithLinks(AuditedEntity value, bool isNew, long userID, string deleteLinks, string insertLink, Func<IEnumerable<object>> links)
      {
         value.Stamp(userID, isNew);
         this.InTransaction((c, t) =>
         {
            Write(c, t, value, isNew);
            c.Execute(deleteLinks, value, t);
            c.Execute(insertLink, links(), t);
         });
      }

      protected IQueryable<T> Query<T>(string sql, object param = null)
      {
         return this.Run(c => c.Query<T>(sql, param).ToList().AsQueryable());
      }

      /// <summary>Gets the rows of T's table that are not cancelled, filtered by an optional condition.</summary>
      protected IQueryable<T> List<T>(string where = null, object param = null)
      {
         var conditions = new[] { Cancellable(typeof(T)) ? "NOT iscancelled" : null, where }.Where(s => s != null).ToArray();
         return this.Query<T>("SELECT * FROM " + TableName(typeof(T)) + (conditions.Length > 0 ? " WHERE " + string.Join(" AND ", conditions) : string.Empty), param);
      }

      /// <summary>Gets the row of T's table with this key, or null.</summary>
      protected T Get<T>(object id)
      {
         var key = Key(typeof(T));
         return this.Query<T>("SELECT * FROM " + TableName(typeof(T)) + " WHERE " + key.Name + " = @id", new { id = Convert.ChangeType(id, key.PropertyType) }).FirstOrDefault();
      }

      protected static void Write(IDbConnection c, IDbTransaction t, object value, bool insert)
      {
         var type = value.GetType();
         var key = Key(type);
         var generated = insert && (key.GetCustomAttribute<DatabaseGeneratedAttribute>() == null);
         var columns = type.GetProperties().Where(p => p.CanWrite && IsColumnType(p.PropertyType) && p != key && p.GetCustomAttribute<NotMappedAttribute>() == null).Select(p => p.Name).ToList();
         if (!generated)
         {
            columns.Insert(0, key.Name);
         }

         if (insert)
         {
            var sql = "INSERT INTO " + TableName(type) + " (" + string.Join(", ", columns) + ") VALUES (" + string.Join(", ", columns.Select(n => "@" + n)) + ")";
            if (generated)
            {
               key.SetValue(value, Convert.ChangeType(c.ExecuteScalar(sql + " RETURNING " + key.Name, value, t), key.PropertyType));
            }
            else
            {
               c.Execute(sql, value, t);
            }
         }
         else if (c.Execute("UPDATE " + TableName(type) + " SET " + string.Join(", ", columns.Select(n => n + " = @" + n)) + " WHERE " + key.Name + " = @" + key.Name, value, t) == 0)
         {
            throw new DBConcurrencyException("No " + type.Name + " has the key " + key.GetValue(value) + ".");
         }
      }

      /// <summary>Gets the table of an entity: its namespace's last part is the schema, its name the table.</summary>
      protected static string TableName(Type type)
      {
         return (type.Namespace.Substring(type.Namespace.LastIndexOf('.') + 1) + "." + type.Name).ToLowerInvariant();
      }

      private static PropertyInfo Key(Type type)
      {
         return type.GetProperties().Single(p => p.GetCustomAttribute<KeyAttribute>() != null);
      }

      private static bool Cancellable(Type type)
      {
         return type.GetProperty("IsCancelled") != null;
      }
   }
}
