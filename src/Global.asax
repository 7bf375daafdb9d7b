<%@ Application Codebehind="Global.asax.cs" Inherits="GCAplicacionWeb.Global" Language="C#" %>
