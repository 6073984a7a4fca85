<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.Include.UCHead" %>
<asp:ImageButton ID="ibtMenu2" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu3" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu4" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu5" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu" runat="server" AlternateText="刷新" />
<asp:Image ID="imgBlank" runat="server" />
<asp:ImageButton ID="ImageButton4" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ImageButton5" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ImageButton6" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ibtMenu10" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu11" runat="server" Visible="false" />
<asp:Image ID="imgMenu2" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu6" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu7" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu9" runat="server" Visible="false" />
<asp:Image ID="imgMenu3" runat="server" Visible="false" />
<asp:Image ID="imgMenu4" runat="server" Visible="false" />
<asp:Image ID="imgMenu5" runat="server" Visible="false" />
<asp:Image ID="imgMenu6" runat="server" Visible="false" />
<asp:Image ID="imgMenu7" runat="server" Visible="false" />
<asp:Image ID="imgMenu8" runat="server" Visible="false" />
<asp:Image ID="imgMenu9" runat="server" Visible="false" />
<asp:Image ID="imgMenu10" runat="server" Visible="false" />
<asp:Label ID="lblSecMenu" runat="server" />
<asp:Image ID="imgTools" runat="server" />
<asp:Image ID="imgIndex2" runat="server" />
<asp:Table ID="tblBackColor" runat="server"><asp:TableRow><asp:TableCell ID="celBackColor" /></asp:TableRow></asp:Table>
<asp:Panel ID="pnlIndex3" runat="server" />
<asp:Image ID="imgIndex4" runat="server" />
<asp:Panel ID="pnlIndex1" runat="server" />
<asp:Panel ID="pnlOver" runat="server" />
<asp:ImageButton ID="ibt" runat="server" AlternateText="刷新" />
<asp:ImageButton ID="ibtTools" runat="server" AlternateText="工具" />
<asp:ImageButton ID="ibtHelp" runat="server" AlternateText="帮助" />
<asp:HyperLink ID="hplCalculator_buy" runat="server" />
<asp:HyperLink ID="hplCalculator" runat="server" />
<asp:HyperLink ID="hplCalendar" runat="server" />
<asp:HyperLink ID="Hyperlink1" runat="server" />
<asp:HyperLink ID="Hyperlink2" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:HyperLink ID="Hyperlink4" runat="server" />
<img id="img1" runat="server" />
<img id="img22" runat="server" />
<img id="img2" runat="server" />
<img id="img21" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:ImageButton ID="ibtMenu8" runat="server" Visible="false" />
<asp:Image ID="imgMenu12" runat="server" Visible="false" />
<asp:Image ID="imgMenu13" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu17" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu15" runat="server" Visible="false" />
<asp:Image ID="imgMenu16" runat="server" Visible="false" />
<asp:Image ID="imgMenu15" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu12" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu13" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu14" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu16" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu18" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu1" runat="server" Visible="false" />
<asp:Image ID="imgMenu1" runat="server" Visible="false" />
<asp:Image ID="imgMenu11" runat="server" Visible="false" />
<asp:Image ID="imgMenu14" runat="server" Visible="false" />
<asp:Image ID="imgMenu17" runat="server" Visible="false" />
<asp:Image ID="imgMenu18" runat="server" Visible="false" />
<asp:ImageButton ID="ibtMenu19" runat="server" Visible="false" />
<asp:Image ID="imgMenu19" runat="server" Visible="false" />
<asp:ImageButton ID="ibtLogin" runat="server" AlternateText="登录" />
