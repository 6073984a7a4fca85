<%@ Page Language="C#" AutoEventWireup="false" ClassName="STCustomerAttemper_aspx" Inherits="CALDETEC.Web.SaleTeam.STCustomerAttemper" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCust" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:TemplateColumn><ItemTemplate>选择 <asp:CheckBox ID="chkData3" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="dtContactDate" /><asp:BoundColumn DataField="sOperatorName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
拼音 <asp:TextBox ID="txtSpell" runat="server" />
<asp:TextBox ID="txtQryType" style="display:none" runat="server" />
<asp:TextBox ID="txtnTemplateID" style="display:none" runat="server" />
<asp:TextBox ID="txtnPageType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtCust" runat="server" AlternateText="客户" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:ImageButton ID="ibtCustQry" runat="server" AlternateText="客户查询" />
<asp:ImageButton ID="ibtUpdate" runat="server" AlternateText="修改" />
<asp:TextBox ID="txtOprType" style="display:none" runat="server" />
<asp:ImageButton ID="ibtRemove" runat="server" AlternateText="移除" />
<asp:ImageButton ID="ibtMarster" runat="server" AlternateText="主管首选" />
<asp:ImageButton ID="ibtShare" runat="server" AlternateText="共享" />
<asp:ImageButton ID="ibtAttemper" runat="server" AlternateText="协作" />
有效客户 <asp:RadioButton ID="rb1" GroupName="Status" Checked="true" runat="server" />
无效客户 <asp:RadioButton ID="rb2" GroupName="Status" runat="server" />
客户 <asp:ListBox ID="lstCust" runat="server" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<asp:Label ID="lblsName" runat="server" />
姓名 <asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblNameSpell" runat="server" />
姓名拼音 <asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
电话 <asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
身份证号 <asp:TextBox ID="txtsIDCard" runat="server" />
<asp:Label ID="Label1" runat="server" />
业务员 <asp:TextBox ID="txtOperatorName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" AlternateText="查询" />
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
<asp:ImageButton ID="ibtSave" runat="server" AlternateText="保存" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:TextBox ID="txtnCurProject" style="display:none" runat="server" />
<asp:ImageButton ID="ibtZ" runat="server" AlternateText="Z" />
日期 <asp:TextBox ID="txtDate" runat="server" />
<asp:DataGrid ID="dgdC2O" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nOperatorID" /><asp:BoundColumn DataField="nHoldStatusID" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sHoldStatusName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdC2OO" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nUserID" /><asp:BoundColumn DataField="nCustomerNumber" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="dlSuccessRatio" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="Label2" runat="server" />
</form>
</body>
</html>
