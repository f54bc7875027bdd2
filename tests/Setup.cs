namespace System.Runtime.CompilerServices
{
   internal sealed class ModuleInitializerAttribute : Attribute
   {
   }
}

namespace Lannera.Afx.Admin.Tests
{
   using System;
   using System.IO;
   using System.Runtime.CompilerServices;
   using System.Security.Principal;
   using System.Web;
   using System.Web.Mvc;
   using System.Web.Routing;

   internal static class Setup
   {
      /// <summary>Mono's System.Web, once touched, reads all config through the site's path: give it the test folder.</summary>
      [ModuleInitializer]
      internal static void Run()
      {
         AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
         AppDomain.CurrentDomain.SetData(".appVPath", "/");
      }

      internal static HttpContext Context(StringWriter output = null)
      {
         return HttpContext.Current = new HttpContext(new HttpRequest(string.Empty, "http://localhost/", string.Empty), new HttpResponse(output ?? new StringWriter()));
      }

      /// <summary>Gives a controller the request of the signed-in administrator, as the site does.</summary>
      internal static T SignedIn<T>(T controller)
         where T : ControllerBase
      {
         var context = Context();
         context.User = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
         controller.ControllerContext = new ControllerContext(new HttpContextWrapper(context), new RouteData(), controller);
         return controller;
      }

      /// <summary>Reads a member of a JSON action's anonymous answer.</summary>
      internal static object Member(JsonResult result, string name)
      {
         return result.Data.GetType().GetProperty(name).GetValue(result.Data);
      }

      /// <summary>Reads the model of a view action's answer.</summary>
      internal static T Model<T>(ActionResult result)
      {
         return (T)((ViewResult)result).Model;
      }

      /// <summary>Saves two records of one new name, and reads the second answer's message.</summary>
      internal static object DuplicateMessage(Func<string, JsonResult> save)
      {
         var name = NewName();
         save(name);
         return Member(save(name), "Message");
      }

      internal static string NewName()
      {
         return "Test " + Guid.NewGuid();
      }
   }
}
