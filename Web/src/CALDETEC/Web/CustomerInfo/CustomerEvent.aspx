<%@ Page Language="C#" AutoEventWireup="false" ClassName="CustomerEvent_aspx" Inherits="CALDETEC.Web.CustomerInfo.CustomerEvent" %>
<%@ Register Src="~/CALDETEC/Web/Include/UCButtonList.ascx" TagName="UCButtonList" TagPrefix="uc1" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Label ID="lblIDCard" runat="server" />
<asp:Label ID="lblCertificateName" runat="server" />
证件类别 <asp:TextBox ID="txtsCertificateName" runat="server" />
<asp:Label ID="lblCertificateNo" runat="server" />
证件号码 <asp:TextBox ID="txtsCertificateNo" runat="server" />
<asp:Label ID="lblCertificateName2" runat="server" />
第二证件类别 <asp:TextBox ID="txtsCertificateName2" runat="server" />
<asp:Label ID="lblCertificateNo2" runat="server" />
第二证件号码 <asp:TextBox ID="txtsCertificateNo2" runat="server" />
<asp:Label ID="lblPhoto" runat="server" />
照片 <asp:TextBox ID="txtsPhoto" runat="server" />
<asp:Label ID="lblAvailableStatus" runat="server" />
有效状态 <asp:RadioButtonList ID="rblAvailableStatus" runat="server" />
<asp:Label ID="lblRegisteredTime" runat="server" />
登记时间 <asp:TextBox ID="txtdtRegisteredTime" runat="server" />
<asp:Label ID="lblsRegisteredAddress" runat="server" />
登记地点 <asp:TextBox ID="txtsRegisteredAddress" runat="server" />
<asp:Label ID="lblDevelopTypeID" runat="server" />
<asp:TextBox ID="txtsDevelopTypeID" style="display:none" runat="server" />
<asp:Label ID="lblOldName" runat="server" />
曾用名 <asp:TextBox ID="txtxsOldName" runat="server" />
<asp:Label ID="lblDemandSpecially" runat="server" />
<div id="Div1" runat="server"></div>
<asp:DataGrid ID="dgdCustomerEvent" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerEventID" /><asp:ButtonColumn CommandName="Select" Text="选择" /><asp:BoundColumn DataField="dtEventTime" /><asp:BoundColumn DataField="sDescription" /><asp:BoundColumn DataField="sProjectName" /><asp:BoundColumn DataField="sHouseName" /></Columns></asp:DataGrid>
<div id="Div2" runat="server"></div>
<asp:Label ID="lblEventType" runat="server" />
<asp:Label ID="lblEventTime" runat="server" />
事件时间 <asp:TextBox ID="txtdtEventTime" runat="server" />
备注 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:TextBox ID="txtnCustomerID" style="display:none" runat="server" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
特殊需求 <asp:TextBox ID="txtsDemandSpecially" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
<asp:Panel ID="pnlListEvents" runat="server" />
<asp:Panel ID="pnlOprateEvents" runat="server" />
事件类型 <asp:DropDownList ID="ddlEventType" runat="server" />
<asp:Label ID="lblProject" runat="server" />
<asp:Label ID="lblHouse" runat="server" />
<asp:Label ID="lblProjectName" runat="server" />
<asp:Label ID="lblHouseName" runat="server" />
<asp:RangeValidator ID="rgvEventTime" runat="server" ControlToValidate="txtdtEventTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="事件时间不是有效的日期！" />
<asp:TextBox ID="txtnCustomerEventID" style="display:none" runat="server" />
<asp:ValidationSummary ID="vdsCustomerEvent" runat="server" />
主观概率 <asp:TextBox ID="txtdlSubjectiveRate" runat="server" />
机会阶段 <asp:DropDownList ID="ddlPhaseID2" runat="server" />
<asp:Label ID="lblSubjectiveRate" runat="server" />
<uc1:UCButtonList ID="myUCButtonList" runat="server" />
</form>
</body>
</html>
