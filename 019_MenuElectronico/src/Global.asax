<%@ Application Codebehind="Global.asax.cs" Inherits="MenuElectronico.MvcApplication" Language="C#" %>
