<%@ Page Title="Diseño" Language="C#" MasterPageFile="~/Site1.Master" AutoEventWireup="true" CodeBehind="Diseño.aspx.cs" Inherits="GCAplicacionWeb.Diseño" %>
<%@ Register Assembly="WebStubs" Namespace="Microsoft.Web.Preview.UI.Controls.WebParts" TagPrefix="cc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server">
    </asp:ScriptManager>
    <asp:Label ID="Label1" runat="server" Font-Bold="True" Text="DISEÑO DE PLANTILLAS"></asp:Label>
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <cc1:WebPartManager ID="WebPartManager1" runat="server">
            </cc1:WebPartManager>
            <asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:DatosGC %>"
                SelectCommand="SELECT id_plantilla, nombre FROM Plantilla ORDER BY id_plantilla">
            </asp:SqlDataSource>
            <asp:Table ID="Table1" runat="server" Width="100%">
                <asp:TableRow>
                    <asp:TableCell Width="30%">
                        Elementos
                        <cc1:WebPartZone ID="Elementos" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="150px">
                            <ZoneTemplate>
                                <asp:Label ID="lbl1" runat="server"></asp:Label>
                                <asp:Label ID="lbl2" runat="server"></asp:Label>
                                <asp:Label ID="lbl3" runat="server"></asp:Label>
                                <asp:Label ID="lbl4" runat="server"></asp:Label>
                                <asp:Label ID="lbl5" runat="server"></asp:Label>
                            </ZoneTemplate>
                        </cc1:WebPartZone>
                    </asp:TableCell>
                    <asp:TableCell>
                        Plantilla:
                        <asp:DropDownList ID="ListaPlantillas" runat="server" AutoPostBack="True"
                            DataSourceID="SqlDataSource1" DataTextField="nombre" DataValueField="id_plantilla">
                        </asp:DropDownList>
                        <br />
                        <asp:TextBox ID="DescripcionPlantilla" runat="server" ReadOnly="True" TextMode="MultiLine" Width="300px"></asp:TextBox>
                        <br />
                        <asp:Button ID="BGuardar" runat="server" Text="Guardar" Width="100px" />
                        <asp:Button ID="BEliminar" runat="server" Text="Eliminar" Width="100px" />
                        <asp:Button ID="BPublicar" runat="server" Text="Publicar" Width="100px" />
                    </asp:TableCell>
                </asp:TableRow>
                <asp:TableRow>
                    <asp:TableCell ID="h" runat="server" ColumnSpan="2">
                        Cabecera
                        <cc1:WebPartZone ID="Cabecera" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="60px">
                        </cc1:WebPartZone>
                    </asp:TableCell>
                </asp:TableRow>
            </asp:Table>
            <asp:Table ID="Table2" runat="server" Width="100%">
                <asp:TableRow>
                    <asp:TableCell Width="25%">
                        Medio izquierda
                        <cc1:WebPartZone ID="MedioIzqda" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="120px">
                        </cc1:WebPartZone>
                    </asp:TableCell>
                    <asp:TableCell Width="50%">
                        Medio
                        <cc1:WebPartZone ID="Medio" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="120px">
                        </cc1:WebPartZone>
                    </asp:TableCell>
                    <asp:TableCell Width="25%">
                        Medio derecha
                        <cc1:WebPartZone ID="MedioDcha" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="120px">
                        </cc1:WebPartZone>
                    </asp:TableCell>
                </asp:TableRow>
            </asp:Table>
            <asp:Table ID="Table3" runat="server" Width="100%">
                <asp:TableRow>
                    <asp:TableCell>
                        Pie
                        <cc1:WebPartZone ID="Pie" runat="server" BorderStyle="Solid" BorderWidth="1px" Height="60px">
                        </cc1:WebPartZone>
                    </asp:TableCell>
                </asp:TableRow>
            </asp:Table>
            <asp:Label ID="lblinfo2" runat="server" Font-Bold="True"></asp:Label>
            <asp:Panel ID="Panel1" runat="server" GroupingText="Texto del elemento">
                <asp:TextBox ID="RichTextBox" runat="server" TextMode="MultiLine" Rows="5" Width="500px"></asp:TextBox>
                <br />
                <asp:Button ID="BRT" runat="server" Text="Aplicar texto" onclick="BRT_Click" />
                <asp:Label ID="info" runat="server" Text="Elemento:"></asp:Label>
                <asp:DropDownList ID="ListaPartes" runat="server">
                    <asp:ListItem Value="0">(ninguno)</asp:ListItem>
                    <asp:ListItem Value="1">lbl1</asp:ListItem>
                    <asp:ListItem Value="2">lbl2</asp:ListItem>
                    <asp:ListItem Value="3">lbl3</asp:ListItem>
                    <asp:ListItem Value="4">lbl4</asp:ListItem>
                    <asp:ListItem Value="5">lbl5</asp:ListItem>
                </asp:DropDownList>
                <asp:Label ID="lblinfo" runat="server" ForeColor="Red"></asp:Label>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="UpdatePanel1">
        <ProgressTemplate>Procesando...</ProgressTemplate>
    </asp:UpdateProgress>
</asp:Content>
