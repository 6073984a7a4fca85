<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Financial.FinancialOperate.UCFinancialOperateLeft" %>
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="HyperLink2" runat="server" />
<asp:HyperLink ID="HyperLink3" runat="server" />
<asp:HyperLink ID="HyperLink4" runat="server" />
<asp:HyperLink ID="HyperLink5" runat="server" />
<asp:HyperLink ID="HyperLink6" runat="server" />
<asp:HyperLink ID="HyperLink7" runat="server" />
<asp:HyperLink ID="HyperLink9" runat="server" />
<asp:HyperLink ID="HyperLink10" runat="server" />
<asp:HyperLink ID="HyperLink11" runat="server" />
<asp:HyperLink ID="HyperLink12" runat="server" />
<asp:HyperLink ID="HyperLink8" runat="server" />
