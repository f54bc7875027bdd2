/*
 * Checks how JsonNetResult.Serialize treats dates, entity members and reference loops under each
 * JsonSerializerOptions value. It also checks that a Controller<UserDatabase>'s Json answers the
 * test request only when given AllowGetWithCircularReference. The last test runs the result
 * through a ControllerContext whose response writes to a StringWriter, so the body can be
 * compared.
 */
namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Web;
   using System.Web.Mvc;
   using System.Web.Routing;
   using Lannera.Afx.Doc;
   using Lannera.Afx.Mvc;
   using Lannera.Afx.Security;
   using Newtonsoft.Json;
   using Xunit;

   public class JsonTests
   {
      [Fact]
      public void DatesAreWrittenInTheOptionsForm()
      {
         var date = new DateTime(2020, 1, 2, 3, 4, 5);
         // Milliseconds since the Unix epoch of the local date taken to UTC, so the expected
         // number shifts with the machine's time zone.
         var milliseconds = (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
         Assert.Contains(@"""\/Date(" + milliseconds + @")\/""", JsonNetResult.Serialize(new { date }, JsonSerializerOptions.None));
         // Only the prefix is compared, so any offset suffix that IsoCulture adds is not tested.
         Assert.Contains(@"""2020-01-02T03:04:05", JsonNetResult.Serialize(new { date }, JsonSerializerOptions.IsoCulture));
      }

      [Fact]
      public void ExcludeAllReferenceEntitiesLeavesOutMembersHoldingEntities()
      {
         // Document holds an entity and must vanish entirely, while the scalar DocumentID stays.
         var json = JsonNetResult.Serialize(new DocumentStore { DocumentID = 7, Document = new Document() }, JsonSerializerOptions.ExcludeAllReferenceEntities);
         Assert.Contains(@"""DocumentID"":7", json);
         Assert.DoesNotContain(@"""Document""", json);
      }

      [Fact]
      public void LoopFailsUnlessAllowGetWithCircularReferenceLeavesItOut()
      {
         var loop = new List<object> { 1 };
         // The list now contains itself. None throws on the loop, while
         // AllowGetWithCircularReference drops the self-reference, leaving [1].
         loop.Add(loop);
         Assert.Throws<JsonSerializationException>(() => JsonNetResult.Serialize(loop, JsonSerializerOptions.None));
         Assert.Equal("[1]", JsonNetResult.Serialize(loop, JsonSerializerOptions.AllowGetWithCircularReference));
      }

      [Fact]
      public void OnlyAllowGetWithCircularReferenceAnswersGet()
      {
         var output = new StringWriter();
         // The response writes into output, so the serialized body can be read back after
         // ExecuteResult.
         var http = new HttpContextWrapper(Setup.Context(output));
         var controller = new TestController();
         var context = new ControllerContext(http, new RouteData(), controller);
         controller.Json(1, JsonSerializerOptions.AllowGetWithCircularReference).ExecuteResult(context);
         Assert.Equal("1", output.ToString());
         // The plain overload denies the request that Setup.Context built, and MVC raises
         // InvalidOperationException for JSON on a GET that is not allowed.
         Assert.Throws<InvalidOperationException>(() => controller.Json(1).ExecuteResult(context));
      }

      /// <summary>
      /// Re-exposes the base controller's protected Json overloads with new so the test can call
      /// them.
      /// </summary>
      private class TestController : Controller<UserDatabase>
      {
         public TestController()
            : base(new UserDatabase())
         {
         }

         public new JsonResult Json(object data, JsonSerializerOptions options)
         {
            return base.Json(data, options);
         }

         public new JsonResult Json(object data)
         {
            return base.Json(data);
         }
      }
   }
}
