<%@ Page Language="C#" AutoEventWireup="false" ClassName="SetingWizard_aspx" Inherits="CALDETEC.Web.ProjectSetting.SetingWizard" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="imgArrow1" runat="server" />
<asp:LinkButton ID="btnPage1" runat="server" Text="第一步" />
<asp:Image ID="imgArrow2" runat="server" />
<asp:LinkButton ID="btnPage2" runat="server" Text="第二步" />
<asp:Image ID="imgArrow3" runat="server" />
<asp:LinkButton ID="btnPage3" runat="server" Text="第三步" />
<asp:Image ID="imgArrow4" runat="server" />
<asp:LinkButton ID="btnPage4" runat="server" Text="第四步" />
<asp:Label ID="labWizard" runat="server" />
<asp:Image ID="ImgWizard" runat="server" />
</form>
</body>
</html>
