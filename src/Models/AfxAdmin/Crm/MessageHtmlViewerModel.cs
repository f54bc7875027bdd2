/*
 * Holds a title and an HTML string for a viewer page, as two public fields.
 */
using System;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    public class MessageHtmlViewerModel
    {
        public String Title;
        public string Html;
    }
}
