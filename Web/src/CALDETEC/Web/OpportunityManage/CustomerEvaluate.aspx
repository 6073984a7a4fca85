<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerEvaluate_aspx" Inherits="CALDETEC.Web.OpportunityManage.CustomerEvaluate" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image8" runat="server" />
<asp:Panel ID="Panel11" runat="server" />
<asp:Panel ID="PanPage1" runat="server" />
<asp:ImageButton ID="btnPage1" runat="server" AlternateText="客户属性" />
<asp:Panel ID="PanPage11" runat="server" />
<asp:ImageButton ID="btnPage2" runat="server" AlternateText="阶段分布" />
<asp:ImageButton ID="Imagebutton2" runat="server" AlternateText="评估" />
参量 <asp:CheckBoxList ID="ChlPara" runat="server" AutoPostBack="true" />
<asp:Panel ID="PanPage2" runat="server" />
<asp:Image ID="Image7" runat="server" />
<asp:DataGrid ID="DtgPhase" runat="server" />
<asp:DataList ID="DataList1" runat="server" />
<asp:Image ID="Image5" runat="server" />
<asp:LinkButton ID="lbtreturn" runat="server" Text="返回上级" />
</form>
</body>
</html>
