/*
 * Carries the message types that CrmMessageTypeController.List renders.
 */
using System.Collections.Generic;
using Lannera.Afx.Crm;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Crm
{
    public class MessageTypeListModel
    {
        public IEnumerable<MessageType> MessageTypes { get; set; }
    }
}
