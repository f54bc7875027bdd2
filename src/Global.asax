<%@ Application Inherits="Lannera.Afx.Admin.Web.MvcApplication" Language="C#" %>
