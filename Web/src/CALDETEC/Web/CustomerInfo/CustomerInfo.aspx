<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerInfo_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerInfo" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblsName" runat="server" />
姓名 <asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblNameSpell" runat="server" />
汉字拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
身份证 <asp:TextBox ID="txtsIDCard" runat="server" />
<div id="Div1" runat="server"></div>
<asp:DataGrid ID="dgdCustomerInfo" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="nEntityTypeID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="dtRegisteredTime" /><asp:BoundColumn DataField="dtRegisterSystemTime" /><asp:BoundColumn DataField="sDevelopType" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" Text="0" />
<asp:Label ID="lblListFrame" runat="server" />
电话 <asp:TextBox ID="txtsTelephone" runat="server" />
<asp:ImageButton ID="ibtCustomerData" runat="server" AlternateText="客户资料" />
<asp:ImageButton ID="ibtCustomerEvent" runat="server" AlternateText="客户事件" />
<asp:ImageButton ID="ibtCustomerFamily" runat="server" AlternateText="家庭结构" />
<asp:ImageButton ID="ibtCustomerProfession" runat="server" AlternateText="职业信息" />
<asp:ImageButton ID="ibtCustomerCognition" runat="server" AlternateText="认知途径" />
<asp:ImageButton ID="ibtCustomerPurchase" runat="server" AlternateText="购房偏好" />
<asp:ImageButton ID="ibtCustomerQuestionnaire" runat="server" AlternateText="问卷调查" />
<asp:ImageButton ID="ibtCustomerAction" runat="server" AlternateText="客户行动" />
<asp:ImageButton ID="ibtA" runat="server" AlternateText="A" />
<asp:ImageButton ID="ibtB" runat="server" AlternateText="B" />
<asp:ImageButton ID="ibtC" runat="server" AlternateText="C" />
<asp:ImageButton ID="ibtD" runat="server" AlternateText="D" />
<asp:ImageButton ID="ibtE" runat="server" AlternateText="E" />
<asp:ImageButton ID="ibtF" runat="server" AlternateText="F" />
<asp:ImageButton ID="ibtG" runat="server" AlternateText="G" />
<asp:ImageButton ID="ibtH" runat="server" AlternateText="H" />
<asp:ImageButton ID="ibtI" runat="server" AlternateText="I" />
<asp:ImageButton ID="ibtJ" runat="server" AlternateText="J" />
<asp:ImageButton ID="ibtK" runat="server" AlternateText="K" />
<asp:ImageButton ID="ibtL" runat="server" AlternateText="L" />
<asp:ImageButton ID="ibtM" runat="server" AlternateText="M" />
<asp:ImageButton ID="ibtN" runat="server" AlternateText="N" />
<asp:ImageButton ID="ibtO" runat="server" AlternateText="O" />
<asp:ImageButton ID="ibtP" runat="server" AlternateText="P" />
<asp:ImageButton ID="ibtQ" runat="server" AlternateText="Q" />
<asp:ImageButton ID="ibtR" runat="server" AlternateText="R" />
<asp:ImageButton ID="ibtS" runat="server" AlternateText="S" />
<asp:ImageButton ID="ibtT" runat="server" AlternateText="T" />
<asp:ImageButton ID="ibtU" runat="server" AlternateText="U" />
<asp:ImageButton ID="ibtV" runat="server" AlternateText="V" />
<asp:ImageButton ID="ibtW" runat="server" AlternateText="W" />
<asp:ImageButton ID="ibtX" runat="server" AlternateText="X" />
<asp:ImageButton ID="ibtY" runat="server" AlternateText="Y" />
<asp:ImageButton ID="ibtZ" runat="server" AlternateText="Z" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<div id="Div2" runat="server"></div>
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
快速查询 <asp:TextBox ID="sQuickSearchStr" runat="server" />
<asp:TextBox ID="txtsReturnStatus" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCustomerConnection" runat="server" AlternateText="联系方式" />
<asp:ImageButton ID="ibtCustomerOpportunityInfo" runat="server" AlternateText="机会信息" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:HyperLink ID="hplTemplateQuery" runat="server" Text="模板查询" />
<asp:Label ID="lblOperator" runat="server" />
业务员 <asp:DropDownList ID="ddlOperator" DataTextField="sUserName" DataValueField="nUserID" runat="server" AutoPostBack="true" />
<table id="tblCustomer" runat="server"></table>
<asp:Label ID="lblNewCustomerFrame" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtnCompanyIncorporator" runat="server" AlternateText="公司法人" />
<asp:ImageButton ID="ibtnIntent" runat="server" AlternateText="意向房源" />
项目 <asp:DropDownList ID="ddlProjectID" runat="server" AutoPostBack="true" />
<asp:TextBox ID="txtsCustomerIDs" style="display:none" runat="server" />
<asp:Label ID="lblDevelopType" runat="server" />
发展阶段 <asp:DropDownList ID="ddlDevelopType" runat="server" />
公司 <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" />
<asp:ImageButton ID="ibtCustomerHistory" runat="server" AlternateText="客户历史" />
<asp:ImageButton ID="ibtElse" runat="server" AlternateText="其他" />
<asp:ImageButton ID="ibtHouseResouce" runat="server" AlternateText="房源信息" />
<asp:TextBox ID="txtnUserID" style="display:none" runat="server" />
<asp:TextBox ID="txtdtDate" style="display:none" runat="server" />
<asp:TextBox ID="txtnRoleID" style="display:none" runat="server" />
<asp:TextBox ID="txtsCustomerType" style="display:none" runat="server" Text="0" />
<asp:ImageButton ID="ibtnCompanyStructure" runat="server" AlternateText="组织结构" />
</form>
</body>
</html>
