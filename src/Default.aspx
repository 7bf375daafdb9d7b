<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="GCAplicacionWeb.Default" Async="true" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title></title>
</head>
<body style="height: 567px">
    <form id="form1" runat="server">
    <asp:Panel ID="PanelLogin" runat="server" align="center">
        <div align="center">
        <img src="images/logoGestion.jpg" height="20%" 
                style="height: 186px; width: 195px;">
        </div>
        
        Nombre de Usuario:
        <br />
        <asp:TextBox ID="TBAccesoNombre" runat="server"></asp:TextBox>
        <br />
        <br />
        <br />
        Contraseña:<br />
        <asp:TextBox ID="TBAccesoPassword" runat="server" TextMode="Password"></asp:TextBox>
        <br />
        <asp:LinkButton ID="LinkButton1" runat="server" onclick="LinkButton1_Click">Recordar Contraseña</asp:LinkButton>
        <br />
        <br />
        <br />
        <asp:Button ID="BIniciarSesion" runat="server" Text="Iniciar Sesión" Width="169px" 
            onclick="BIniciarSesion_Click" style="height: 26px" />
        <br />
        <br />
        <asp:Label ID="lblError" runat="server" ForeColor="Red"></asp:Label>
        <br />
    </asp:Panel>
    </form>
</body>
</html>
