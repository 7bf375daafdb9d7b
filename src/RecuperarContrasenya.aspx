<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RecuperarContrasenya.aspx.cs" Inherits="GCAplicacionWeb.RecuperarContrasenya" %>

<!DOCTYPE html>

<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>Recuperar contraseña</title>
</head>
<body>
    <form id="form1" runat="server">
    <asp:Panel ID="PanelLogin" runat="server" align="center" GroupingText="RECUPERAR CONTRASEÑA" Width="500px">
        <asp:Label ID="Label1" runat="server" Text="Escriba su nombre de usuario y la nueva contraseña dos veces."></asp:Label>
        <br />
        <br />
        Nombre de Usuario:<br />
        <asp:TextBox ID="TBAccesoNombre" runat="server"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RFVNombre" runat="server" ErrorMessage="Nombre requerido"
            ControlToValidate="TBAccesoNombre" ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        Nueva contraseña:<br />
        <asp:TextBox ID="TBAccesoPassword" runat="server" TextMode="Password"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RFVPassword" runat="server" ErrorMessage="Contraseña requerida"
            ControlToValidate="TBAccesoPassword" ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        Repita la contraseña:<br />
        <asp:TextBox ID="TBAccesoPassword2" runat="server" TextMode="Password"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ErrorMessage="Contraseña requerida"
            ControlToValidate="TBAccesoPassword2" ForeColor="Red"></asp:RequiredFieldValidator>
        <br />
        <br />
        <asp:Button ID="BIniciarSesion" runat="server" Text="Cambiar e iniciar sesión" Width="200px"
            onclick="BIniciarSesion_Click" />
        <br />
        <br />
        <asp:Label ID="lblError" runat="server" ForeColor="Red"></asp:Label>
    </asp:Panel>
    </form>
</body>
</html>
