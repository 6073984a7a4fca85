<%@ Page Language="C#" AutoEventWireup="false" ClassName="PublicCustomerinfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.PublicCustomerinfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="nEntityTypeID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="dtRegisteredTime" /><asp:BoundColumn DataField="dtRegisterSystemTime" /><asp:BoundColumn DataField="sDevelopType" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" Text="0" />
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
快速查询 <asp:TextBox ID="sQuickSearchStr" runat="server" />
<asp:TextBox ID="txtsReturnStatus" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" AlternateText="机会信息" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtsCustomerIDs" style="display:none" runat="server" />
<asp:ImageButton ID="ibtnCompanyIncorporator" runat="server" AlternateText="公司法人" />
<asp:ImageButton ID="ibtnCompanyStructure" runat="server" AlternateText="组织结构" />
<asp:ImageButton ID="ibtnIntent" runat="server" AlternateText="意向房源" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
