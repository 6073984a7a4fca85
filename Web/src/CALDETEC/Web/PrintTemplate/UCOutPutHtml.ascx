<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.PrintTemplate.UCOutPutHtml" %>
文件 <asp:TextBox ID="txtFile" runat="server" />
<asp:Panel ID="pnlHtml" runat="server" />
