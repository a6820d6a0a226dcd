<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MonitorDetalles.aspx.cs" Inherits="WebServiceSRCM.MonitorDetalles" %>
<%@ Register Assembly="C1.Web.Wijmo.Controls.4" Namespace="C1.Web.Wijmo.Controls.C1GridView" TagPrefix="wijmo" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Detalles de la tablet</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:DropDownList ID="DropDownList1" runat="server" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" OnTextChanged="DropDownList1_TextChanged" />
    <asp:TextBox ID="TextBox1" runat="server" />
    <ajaxToolkit:CalendarExtender ID="TextBox1_CalendarExtender" runat="server" TargetControlID="TextBox1" />
    <asp:RadioButtonList ID="RadioButtonList1" runat="server" RepeatDirection="Horizontal">
        <asp:ListItem Value="1" Text="Abiertas" Selected="True" />
        <asp:ListItem Value="2" Text="Cerradas" />
        <asp:ListItem Value="3" Text="Ambas" />
    </asp:RadioButtonList>
    <asp:Button ID="btnFiltrar" runat="server" Text="Filtrar" OnClick="btnFiltrar_Click" />
    <asp:LinkButton ID="LinkButton1" runat="server" Text="Regresar" OnClick="LinkButton1_Click" />
    <wijmo:C1GridView ID="C1GridView1" runat="server" AutoGenerateColumns="true" />
</form>
</body>
</html>
