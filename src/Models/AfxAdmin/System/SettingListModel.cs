/*
 * Carries the system settings that SystemSettingController.List renders.
 */
using System.Collections.Generic;
using Lannera.Afx.Sys;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.System
{
    public class SettingListModel
    {
        public IEnumerable<Setting> Settings { get; set; }
    }
}
