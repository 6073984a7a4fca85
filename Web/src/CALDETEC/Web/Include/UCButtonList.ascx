<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCButtonList" %>
<asp:Label ID="lblStatus" runat="server" />
<table id="tblButton" runat="server"></table>
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtInsert" runat="server" AlternateText="新增" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改" />
<asp:ImageButton ID="ibtDelete" runat="server" AlternateText="删除" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
