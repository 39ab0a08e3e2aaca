<%@ Application Codebehind="Global.asax.cs" Inherits="ElleNo.WebApiApplication" Language="C#" %>
