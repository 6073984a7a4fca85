<%@ Page Language="C#" AutoEventWireup="false" ClassName="STProjectAttemper_aspx" Inherits="CALDETEC.Web.SaleTeam.STProjectAttemper" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
项目 <asp:DropDownList ID="ddlProject" DataTextField="sProjectName" DataValueField="nProjectID" runat="server" />
姓名 <asp:TextBox ID="txtName" runat="server" />
电话 <asp:TextBox ID="txtTel" runat="server" />
业务员 <asp:TextBox ID="txtOperator" runat="server" />
阶段 <asp:DropDownList ID="ddlPhase" DataTextField="sPhaseName" DataValueField="nOpportunityPhaseID" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
<asp:TextBox ID="txtnCurCompany" style="display:none" runat="server" />
<asp:TextBox ID="txtnCurProject" style="display:none" runat="server" />
<asp:DataGrid ID="dgdCust" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData2" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sIDCard" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="nOperatorID" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:Panel ID="pnlCustData" runat="server" />
<asp:Panel ID="pnlRepet" runat="server" />
<asp:Label ID="lblsName" runat="server" />
客户姓名 <asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblsSex" runat="server" />
性别 <asp:TextBox ID="txtsSex" runat="server" />
<asp:Label ID="lblsFirstTelephone" runat="server" />
联系电话 <asp:TextBox ID="txtsFirstTelephone" runat="server" />
<asp:Label ID="lblsMobile" runat="server" />
手机 <asp:TextBox ID="txtsMobile" runat="server" />
<asp:Label ID="lblsFamilyTelephone" runat="server" />
家庭电话 <asp:TextBox ID="txtsFamilyTelephone" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
客户电话 <asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblsEntityTypeName" runat="server" />
实体类型名称 <asp:TextBox ID="txtsEntityTypeName" runat="server" />
<asp:Label ID="lbldtRegisteredTime" runat="server" />
注册时间 <asp:TextBox ID="txtdtRegisteredTime" runat="server" />
<asp:Label ID="lblsRegisteredAddress" runat="server" />
注册地址 <asp:TextBox ID="txtsRegisteredAddress" runat="server" />
<asp:Label ID="lblsWorkshopName" runat="server" />
部门名称 <asp:TextBox ID="txtsWorkshopName" runat="server" />
<asp:Label ID="Label1" runat="server" />
所属业务员 <asp:TextBox ID="txtOperatorName" runat="server" />
<asp:TextBox ID="txtOperatorID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtSetOperator" runat="server" AlternateText="指定业务员" />
<asp:ImageButton ID="ibtCheckRepet" runat="server" AlternateText="检查重复" />
<asp:ImageButton ID="ibtDel" runat="server" AlternateText="删除" />
<asp:ImageButton ID="ibtDelRepet" runat="server" AlternateText="删除重复" />
<asp:DataGrid ID="dgdRepet" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:BoundColumn DataField="nOperatorID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sRegisteredAddress" /><asp:ButtonColumn CommandName="Select" Text="Select" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCustQry" runat="server" AlternateText="客户查询" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改" />
<asp:TextBox ID="txtOprType" style="display:none" runat="server" />
文本框1 <asp:TextBox ID="TextBox1" runat="server" />
客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:DataGrid ID="dgdC2O" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nUserID" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="nCustomerNumber" /><asp:BoundColumn DataField="dlSuccessRatio" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
</form>
</body>
</html>
