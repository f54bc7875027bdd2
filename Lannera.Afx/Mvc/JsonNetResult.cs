/*
 * Writes controller data as JSON through Json.NET. ExecuteResult refuses a GET when the result
 * denies it, sets the content type and encoding, and writes Serialize's output; Serialize turns
 * each JsonSerializerOptions flag into a serializer setting.
 */
namespace Lannera.Afx.Mvc
{
   using System;
   using System.Web.Mvc;
   using Lannera.Afx.ComponentModel;
   using Newtonsoft.Json;
   using Newtonsoft.Json.Serialization;

   /// <summary>A JsonResult written by Json.NET under JsonSerializerOptions.</summary>
   public class JsonNetResult : JsonResult
   {
      /// <summary>
      /// One resolver is shared, so the contracts Json.NET caches per resolver instance are built
      /// only once per type.
      /// </summary>
      private static readonly IContractResolver ReferenceExcluder = new ReferenceExcludingResolver();

      public JsonSerializerOptions Options { get; set; }

      public override void ExecuteResult(ControllerContext context)
      {
         // This check runs before anything is written, so a blocked GET sends no body.
         if (this.JsonRequestBehavior == JsonRequestBehavior.DenyGet && string.Equals(context.HttpContext.Request.HttpMethod, "GET", StringComparison.OrdinalIgnoreCase))
         {
            throw new InvalidOperationException("This request has been blocked because it answers POST only.");
         }

         var response = context.HttpContext.Response;
         response.ContentType = string.IsNullOrEmpty(this.ContentType) ? "application/json" : this.ContentType;
         if (this.ContentEncoding != null)
         {
            response.ContentEncoding = this.ContentEncoding;
         }

         if (this.Data != null)
         {
            // Null data leaves the body empty rather than writing "null".
            response.Write(Serialize(this.Data, this.Options));
         }
      }

      public static string Serialize(object data, JsonSerializerOptions options)
      {
         var iso = options.HasFlag(JsonSerializerOptions.IsoCulture);
         // Without IsoCulture, dates are converted to UTC and written in the Microsoft
         // /Date(milliseconds)/ form. A reference loop throws unless AllowGetWithCircularReference
         // is set, in which case the repeated member is skipped.
         var settings = new JsonSerializerSettings
         {
            DateFormatHandling = iso ? DateFormatHandling.IsoDateFormat : DateFormatHandling.MicrosoftDateFormat,
            DateTimeZoneHandling = iso ? DateTimeZoneHandling.RoundtripKind : DateTimeZoneHandling.Utc,
            ReferenceLoopHandling = options.HasFlag(JsonSerializerOptions.AllowGetWithCircularReference) ? ReferenceLoopHandling.Ignore : ReferenceLoopHandling.Error
         };
         if (options.HasFlag(JsonSerializerOptions.ExcludeAllReferenceEntities))
         {
            settings.ContractResolver = ReferenceExcluder;
         }

         return JsonConvert.SerializeObject(data, settings);
      }

      private class ReferenceExcludingResolver : DefaultContractResolver
      {
         protected override JsonObjectContract CreateObjectContract(Type objectType)
         {
            var contract = base.CreateObjectContract(objectType);
            // Only types in Lannera.Afx namespaces are trimmed; anonymous types have no namespace
            // and keep all their properties.
            if (objectType.Namespace != null && objectType.Namespace.StartsWith("Lannera.Afx", StringComparison.Ordinal))
            {
               foreach (var property in contract.Properties)
               {
                  // The |= keeps properties that were already ignored. The rest are dropped unless
                  // Database stores their type in a column; for example, Layout.DataSources is
                  // dropped while Layout.Title stays.
                  property.Ignored |= !Database.IsColumnType(property.PropertyType);
               }
            }

            return contract;
         }
      }
   }
}
