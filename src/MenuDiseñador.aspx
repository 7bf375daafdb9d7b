<%@ Page Title="Menú" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="MenuDiseñador.aspx.cs" Inherits="GCAplicacionWeb.MenuDiseñador" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelMenu" runat="server" align="center" GroupingText="MENÚ DISEÑADOR">
        <asp:ImageButton ID="ImageDiseño" runat="server" ImageUrl="~/images/diseno.jpg"
            AlternateText="Diseño" ToolTip="Diseño" PostBackUrl="~/Diseño.aspx" />
        <asp:ImageButton ID="ImageContenido" runat="server" ImageUrl="~/images/contenido.jpg"
            AlternateText="Contenido" ToolTip="Contenido" PostBackUrl="~/Redaccion.aspx" />
    </asp:Panel>
</asp:Content>
