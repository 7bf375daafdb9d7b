<%@ Page Title="Menú" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="MenuAdmin.aspx.cs" Inherits="GCAplicacionWeb.MenuAdmin" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelMenu" runat="server" align="center" GroupingText="MENÚ ADMINISTRADOR">
        <asp:ImageButton ID="ImageUsuarios" runat="server" ImageUrl="~/images/usuarios.jpg"
            AlternateText="Usuarios" ToolTip="Usuarios" PostBackUrl="~/Login.aspx" onclick="BIUsuario_Click" />
        <asp:ImageButton ID="ImageDiseño" runat="server" ImageUrl="~/images/diseno.jpg"
            AlternateText="Diseño" ToolTip="Diseño" PostBackUrl="~/Diseño.aspx" />
        <asp:ImageButton ID="ImageContenido" runat="server" ImageUrl="~/images/contenido.jpg"
            AlternateText="Contenido" ToolTip="Contenido" PostBackUrl="~/Redaccion.aspx" />
    </asp:Panel>
</asp:Content>
