/*
 * Holds the message templates handed to a CRM list view.
 */
namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    using global::System.Collections.Generic;

    using Lannera.Afx.Crm;

    public class MessageTemplateListModel
    {
        public IEnumerable<MessageTemplate> MessageTemplates { get; set; }
    }
}
