/*
 * Groups roles, applications and securables as three settable sequences, so one object can carry
 * all three lists together.
 */
using System.Collections.Generic;
using Lannera.Afx.Security;

namespace Lannera.Afx.Admin.Web.Models.AfxAdmin.Security
{
  public class RoleListModel
  {
    public IEnumerable<Role> Roles { get; set; }

    public IEnumerable<Application> Applications { get; set; }

    public IEnumerable<Securable> Securables { get; set; }
  }
}
