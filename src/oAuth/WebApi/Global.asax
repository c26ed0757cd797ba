<%@ Application Codebehind="Global.asax.cs" Inherits="oAuth.WebApi.WebApiApplication" Language="C#" %>
