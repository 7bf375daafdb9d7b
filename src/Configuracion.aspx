<%@ Page Title="" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="Configuracion.aspx.cs" Inherits="GCAplicacionWeb.Configuracion" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <br />

    <asp:Panel ID="PanelLogin" runat="server" align="center" ForeColor="#666666" GroupingText="CONFIGURACION" Height="258px" Width="500px">
        Servidor:&nbsp;&nbsp;
        &nbsp;<asp:TextBox ID="TBSmtp" runat="server" Width="180px">smtp.example</asp:TextBox>
&nbsp;<asp:RequiredFieldValidator ID="RFVNombre" runat="server" ErrorMessage="Servidor requerido" 
            ControlToValidate="TBSmtp" ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        <br />
        e-mail:&nbsp;&nbsp;
        &nbsp;<asp:TextBox ID="TBMail" runat="server" Width="180px">usuario@example.com</asp:TextBox>
&nbsp;<asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ErrorMessage="Mail requerido" 
            ControlToValidate="TBMail" ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        <br />
        Password:&nbsp;&nbsp;
        &nbsp;<asp:TextBox ID="TBPassword" runat="server" TextMode="Password" Width="180px"></asp:TextBox>
        &nbsp;<asp:RequiredFieldValidator ID="RFVPassword" runat="server" 
            ErrorMessage="Password requerida" ControlToValidate="TBPassword" 
            ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        <br />
        <asp:Label ID="lblOK" runat="server" Font-Bold="True" ForeColor="#009933" 
            Width="151px"></asp:Label>
        <br />
        <br />
        <asp:Button ID="BGuardar" runat="server" Text="Guardar" 
            Width="116px" onclick="BGuardar_Click" />
        &nbsp;&nbsp;
        <asp:Button ID="BSalir" runat="server" Text="Salir" Width="116px" 
            onclick="BSalir_Click" CausesValidation="False" />
        <br />
        <br />
&nbsp;<asp:Label ID="lblError" runat="server" Font-Bold="True" ForeColor="Red" Width="151px"></asp:Label>
    </asp:Panel>
</asp:Content>
