<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerInfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblsName" runat="server" />
<asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblNameSpell" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<div id="Div1" runat="server"></div>
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="nEntityTypeID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="dtRegisteredTime" /><asp:BoundColumn DataField="dtRegisterSystemTime" /><asp:BoundColumn DataField="sDevelopType" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCustomerID" runat="server" />
<asp:Label ID="lblListFrame" runat="server" />
<asp:TextBox ID="txtsTelephone" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" />
<asp:ImageButton ID="ibtA" runat="server" />
<asp:ImageButton ID="ibtB" runat="server" />
<asp:ImageButton ID="ibtC" runat="server" />
<asp:ImageButton ID="ibtD" runat="server" />
<asp:ImageButton ID="ibtE" runat="server" />
<asp:ImageButton ID="ibtF" runat="server" />
<asp:ImageButton ID="ibtG" runat="server" />
<asp:ImageButton ID="ibtH" runat="server" />
<asp:ImageButton ID="ibtI" runat="server" />
<asp:ImageButton ID="ibtJ" runat="server" />
<asp:ImageButton ID="ibtK" runat="server" />
<asp:ImageButton ID="ibtL" runat="server" />
<asp:ImageButton ID="ibtM" runat="server" />
<asp:ImageButton ID="ibtN" runat="server" />
<asp:ImageButton ID="ibtO" runat="server" />
<asp:ImageButton ID="ibtP" runat="server" />
<asp:ImageButton ID="ibtQ" runat="server" />
<asp:ImageButton ID="ibtR" runat="server" />
<asp:ImageButton ID="ibtS" runat="server" />
<asp:ImageButton ID="ibtT" runat="server" />
<asp:ImageButton ID="ibtU" runat="server" />
<asp:ImageButton ID="ibtV" runat="server" />
<asp:ImageButton ID="ibtW" runat="server" />
<asp:ImageButton ID="ibtX" runat="server" />
<asp:ImageButton ID="ibtY" runat="server" />
<asp:ImageButton ID="ibtZ" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtnPageType" runat="server" />
<asp:TextBox ID="sQuickSearchStr" runat="server" />
<asp:TextBox ID="txtsReturnStatus" runat="server" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:HyperLink ID="hplTemplateQuery" runat="server" />
<asp:Label ID="lblOperator" runat="server" />
<asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" AutoPostBack="true" />
<table id="tblCustomer" runat="server"></table>
<asp:Label ID="lblNewCustomerFrame" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:ImageButton ID="ibtnCompanyIncorporator" runat="server" />
<asp:ImageButton ID="ibtnIntent" runat="server" />
<asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtsCustomerIDs" runat="server" />
<asp:Label ID="lblDevelopType" runat="server" />
<asp:DropDownList ID="ddlDevelopType" runat="server" />
<asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtCustomerHistory" runat="server" />
<asp:ImageButton ID="ibtElse" runat="server" />
<asp:ImageButton ID="ibtHouseResouce" runat="server" />
<asp:TextBox ID="txtnUserID" runat="server" />
<asp:TextBox ID="txtdtDate" runat="server" />
<asp:TextBox ID="txtnRoleID" runat="server" />
<asp:TextBox ID="txtsCustomerType" runat="server" Text="0" />
<asp:ImageButton ID="ibtnCompanyStructure" runat="server" />
</form>
</body>
</html>
