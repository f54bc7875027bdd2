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
   using System.Web;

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
   }
}
