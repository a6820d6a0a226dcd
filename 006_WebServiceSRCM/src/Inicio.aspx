<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Inicio.aspx.cs" Inherits="WebServiceSRCM.Inicio" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Soft Restaurant Movil</title></head>
<body>
<form id="form1" runat="server">
    <div><asp:Label ID="lblInicio" runat="server" /></div>
    <div><asp:Label ID="lblConfiguracion" runat="server" /></div>
    <div><asp:Label ID="Label1" runat="server" /></div>
    <div><asp:Label ID="lblAcercade" runat="server" /></div>
    <div><asp:Label ID="TXTtitulo" runat="server" /></div>
    <div><asp:Label ID="TXTmensaje" runat="server" /></div>
    <div><asp:Label ID="txtVersionSR" runat="server" /></div>
    <div><asp:Label ID="txtVersion" runat="server" /></div>
    <div><asp:Label ID="txtAppVersion" runat="server" /></div>
    <div><asp:Label ID="txtFechaRevision" runat="server" /></div>
    <div><asp:Image ID="imgQRrapido" runat="server" /></div>
    <div><asp:Label ID="lblInstruccion1" runat="server" /></div>
    <div><asp:Label ID="lblInstruccion2" runat="server" /></div>
    <div><asp:Label ID="lblInstruccion3" runat="server" /></div>
    <div><asp:Label ID="txtTituloConfig" runat="server" /></div>
    <div><asp:Label ID="lblParaConfigurar" runat="server" /></div>
    <div><asp:Label ID="txtequipo" runat="server" /></div>
    <div><asp:Label ID="lblPuertoConfiguracion" runat="server" /></div>
    <div><asp:Image ID="imgPaso1" runat="server" /></div>
    <div><asp:Label ID="lblIngresar" runat="server" /></div>
    <div><asp:Label ID="lblDireccionIp" runat="server" /></div>
    <div><asp:Label ID="txtip" runat="server" /></div>
    <div><asp:Label ID="lblPuerto" runat="server" /></div>
    <div><asp:Label ID="txtpuerto" runat="server" /></div>
    <div><asp:Label ID="lblProbarConexion" runat="server" /></div>
    <div><asp:Label ID="lblipnoreal" runat="server" /></div>
    <div><asp:Label ID="lblAntesdeactualizar" runat="server" /></div>
    <div><asp:Label ID="lblInstruccionesQR" runat="server" /></div>
    <div><asp:Image ID="imgPaso2" runat="server" /></div>
    <div><asp:Label ID="lblActualizarBD" runat="server" /></div>
    <div><asp:Label ID="lblPresioneActualizar" runat="server" /></div>
    <div><asp:Label ID="lblParaActualizar" runat="server" /></div>
    <div><asp:Image ID="imgPaso3" runat="server" /></div>
    <div><asp:Label ID="lblElegirEstacion" runat="server" /></div>
    <div><asp:Label ID="lblSeleccioneEstacion" runat="server" /></div>
    <div><asp:Label ID="lblPresioneGuardar" runat="server" /></div>
    <div><asp:Label ID="lblLaseleccionEstacion" runat="server" /></div>
    <div><asp:Label ID="lblLasimpresoras" runat="server" /></div>
    <div><asp:Label ID="lblTituloAyuda" runat="server" /></div>
    <div><asp:Label ID="LblEnlaceQR" runat="server" /></div>
    <div><asp:Label ID="LblConfigurarSR" runat="server" /></div>
</form>
</body>
</html>
