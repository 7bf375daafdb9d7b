<%@ Page Title="Menú" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="MenuRedactor.aspx.cs" Inherits="GCAplicacionWeb.MenuRedactor" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelMenu" runat="server" align="center" GroupingText="MENÚ REDACTOR">
        <asp:ImageButton ID="ImageContenido" runat="server" ImageUrl="~/images/contenido.jpg"
            AlternateText="Contenido" ToolTip="Contenido" PostBackUrl="~/Redaccion.aspx" />
    </asp:Panel>
</asp:Content>
