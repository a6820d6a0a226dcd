<%@ Application Codebehind="Global.asax.cs" Inherits="WebServiceSRCM.MvcApplication" Language="C#" %>
