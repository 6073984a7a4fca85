<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCButtonList" %>
<asp:Label ID="lblStatus" runat="server" />
<table id="tblButton" runat="server"></table>
<asp:ImageButton ID="ibtSave" runat="server" />
<asp:ImageButton ID="ibtInsert" runat="server" />
<asp:ImageButton ID="ibtUpdate" runat="server" />
<asp:ImageButton ID="ibtDelete" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
