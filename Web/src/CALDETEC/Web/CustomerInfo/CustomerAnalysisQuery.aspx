<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerAnalysisQuery_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerAnalysisQuery" %>
<%@ Register Src="~/CALDETEC/Web/PublicPage/County.ascx" TagName="County" TagPrefix="uc1" %>
<html>
<head><title></title><script src="../Include/Common.js"></script></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCustomerList" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<asp:ImageButton ID="ibtPreview" runat="server" AlternateText="预览" />
<asp:ImageButton ID="ibtReset" runat="server" AlternateText="重置" />
<asp:ImageButton ID="ibtFinish" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:Table ID="tabControl" runat="server" />
<asp:Label ID="lblScript" runat="server" />
<asp:DataGrid ID="dgdAnalysisGroup" runat="server" AutoGenerateColumns="false"><Columns><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData3" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="nCustomerAnalysisGroupID" /><asp:BoundColumn DataField="sAnalysisGroupName" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="nOrder" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtSelectIndex" style="display:none" runat="server" />
<asp:TextBox ID="txtAnalysisGroupID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtOrder" style="display:none" runat="server" />
<uc1:County ID="UCCounty" runat="server" />
<div id="Div1" runat="server"></div>
<div id="Div2" runat="server"></div>
<div id="Div3" runat="server"></div>
<asp:Label ID="lblTotal" runat="server" />
</form>
</body>
</html>
