<%@ Page Language="C#" AutoEventWireup="false" ClassName="PublicCustomerinfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.PublicCustomerinfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="nEntityTypeID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="dtRegisteredTime" /><asp:BoundColumn DataField="dtRegisterSystemTime" /><asp:BoundColumn DataField="sDevelopType" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:TextBox ID="txtnPageType" runat="server" />
<asp:TextBox ID="sQuickSearchStr" runat="server" />
<asp:TextBox ID="txtsReturnStatus" runat="server" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" />
<asp:ImageButton ID="ibtElse" runat="server" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtsCustomerIDs" runat="server" />
<asp:ImageButton ID="ibtnCompanyIncorporator" runat="server" />
<asp:ImageButton ID="ibtnCompanyStructure" runat="server" />
<asp:ImageButton ID="ibtnIntent" runat="server" />
<div id="Div1" runat="server"></div>
</form>
</body>
</html>
