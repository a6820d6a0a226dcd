<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="WebServiceSRCM.Default" %>
<!DOCTYPE html>
<html>
<head><title>Soft Restaurant Movil</title><meta http-equiv="refresh" content="0; url=Inicio.aspx" /></head>
<body><a href="Inicio.aspx">Inicio</a></body>
</html>
