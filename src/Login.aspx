<%@ Page Title="Usuarios" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="GCAplicacionWeb.Login" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="PanelUsuarios" runat="server" align="center" GroupingText="USUARIOS">
        <asp:ScriptManager ID="ScriptManager1" runat="server">
        </asp:ScriptManager>
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Panel ID="PanelLista" runat="server">
                    <asp:GridView ID="GridView1" runat="server" AutoGenerateSelectButton="True"
                        DataSourceID="SqlDataSource1" onselectedindexchanged="GridView1_SelectedIndexChanged">
                    </asp:GridView>
                </asp:Panel>
                <br />
                <asp:Panel ID="PanelEdicion" runat="server">
                    <asp:Label ID="Label1" runat="server" Text="Nombre:"></asp:Label>
                    <asp:TextBox ID="TBNombre" runat="server" Width="180px"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RFVNombre" runat="server" ErrorMessage="Nombre requerido"
                        ControlToValidate="TBNombre" ForeColor="Red"></asp:RequiredFieldValidator>
                    <br />
                    <asp:Label ID="Label2" runat="server" Text="e-mail:"></asp:Label>
                    <asp:TextBox ID="TBMail" runat="server" Width="180px"></asp:TextBox>
                    <asp:RequiredFieldValidator ID="RFVEmail" runat="server" ErrorMessage="Mail requerido"
                        ControlToValidate="TBMail" ForeColor="Red"></asp:RequiredFieldValidator>
                    <br />
                    <asp:Label ID="Label3" runat="server" Text="Permiso:"></asp:Label>
                    <asp:DropDownList ID="DropDownListPermiso" runat="server" DataSourceID="SqlDataSource2"
                        DataTextField="nombre_permiso" DataValueField="id_permiso">
                    </asp:DropDownList>
                    <asp:RequiredFieldValidator ID="RFVPassword" runat="server" ErrorMessage="Permiso requerido"
                        ControlToValidate="DropDownListPermiso" ForeColor="Red"></asp:RequiredFieldValidator>
                    <br />
                    <br />
                    <asp:Button ID="BAñadir" runat="server" Text="Añadir" Width="100px" onclick="BAñadir_Click" />
                    <asp:Button ID="BBorrar" runat="server" Text="Borrar" Width="100px" onclick="BBorrar_Click" />
                    <asp:Button ID="BModificar" runat="server" Text="Modificar" Width="100px" onclick="BModificar_Click" />
                    <br />
                    <asp:LinkButton ID="LinkButton1" runat="server" onclick="LinkButton1_Click" CausesValidation="False">Enviar contraseña</asp:LinkButton>
                    <br />
                    <asp:Label ID="lblError" runat="server" Font-Bold="True" ForeColor="Red"></asp:Label>
                </asp:Panel>
            </ContentTemplate>
        </asp:UpdatePanel>
    </asp:Panel>
    <asp:SqlDataSource ID="SqlDataSource2" runat="server" ConnectionString="<%$ ConnectionStrings:DatosGC %>"
        SelectCommand="SELECT id_permiso, nombre_permiso FROM Permisos ORDER BY id_permiso">
    </asp:SqlDataSource>
    <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:DatosGC %>"
        SelectCommand="SELECT Usuarios.nombre, Usuarios.email, Permisos.nombre_permiso FROM Usuarios, Permisos WHERE Usuarios.id_permiso = Permisos.id_permiso"
        onselecting="SqlDataSource1_Selecting">
    </asp:SqlDataSource>
</asp:Content>
