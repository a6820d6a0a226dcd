<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Monitor.aspx.cs" Inherits="WebServiceSRCM.Monitor" %>
<%@ Register Assembly="C1.Web.Wijmo.Controls.4" Namespace="C1.Web.Wijmo.Controls.C1GridView" TagPrefix="wijmo" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Monitor de tablets</title></head>
<body>
<form id="form1" runat="server">
    <wijmo:C1GridView ID="C1GridView1" runat="server" AutoGenerateColumns="false" OnRowCommand="C1GridView1_RowCommand">
        <Columns>
            <asp:BoundField DataField="id_tablet" HeaderText="Tablet" />
            <asp:BoundField DataField="idmesero" HeaderText="Mesero" />
            <asp:BoundField DataField="ultimaconsulta" HeaderText="Última consulta" />
            <asp:BoundField DataField="tiempo_transcurrido" HeaderText="Tiempo transcurrido" />
            <asp:CheckBoxField DataField="estatus" HeaderText="Estatus" />
            <asp:ButtonField CommandName="Detalles" Text="Detalles" />
        </Columns>
    </wijmo:C1GridView>
</form>
</body>
</html>
