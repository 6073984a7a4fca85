<%@ Page Language="C#" AutoEventWireup="false" ClassName="STCustomerAttemper_aspx" Inherits="CALDETEC.Web.SaleTeam.STCustomerAttemper" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgdCust" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nCustomerID" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkData3" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sFirstTelephone" /><asp:BoundColumn DataField="sWorkshopName" /><asp:BoundColumn DataField="dtContactDate" /><asp:BoundColumn DataField="sOperatorName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:TextBox ID="txtSpell" runat="server" />
<asp:TextBox ID="txtQryType" runat="server" />
<asp:TextBox ID="txtnTemplateID" runat="server" />
<asp:TextBox ID="txtnPageType" runat="server" />
<asp:ImageButton ID="ibtCust" runat="server" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:ImageButton ID="ibtCustQry" runat="server" />
<asp:ImageButton ID="ibtUpdate" runat="server" />
<asp:TextBox ID="txtOprType" runat="server" />
<asp:ImageButton ID="ibtRemove" runat="server" />
<asp:ImageButton ID="ibtMarster" runat="server" />
<asp:ImageButton ID="ibtShare" runat="server" />
<asp:ImageButton ID="ibtAttemper" runat="server" />
<asp:RadioButton ID="rb1" GroupName="Status" Checked="true" runat="server" />
<asp:RadioButton ID="rb2" GroupName="Status" runat="server" />
<asp:ListBox ID="lstCust" runat="server" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<asp:Label ID="lblsName" runat="server" />
<asp:TextBox ID="txtsName" runat="server" />
<asp:Label ID="lblNameSpell" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
<asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:TextBox ID="txtOperatorName" runat="server" />
<asp:ImageButton ID="ibtSearch" runat="server" />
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
<asp:ImageButton ID="ibtSave" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
<asp:TextBox ID="txtnCurProject" runat="server" />
<asp:ImageButton ID="ibtZ" runat="server" />
<asp:TextBox ID="txtDate" runat="server" />
<asp:DataGrid ID="dgdC2O" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nOperatorID" /><asp:BoundColumn DataField="nHoldStatusID" /><asp:BoundColumn DataField="sOperatorName" /><asp:BoundColumn DataField="sHoldStatusName" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:DataGrid ID="dgdC2OO" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nUserID" /><asp:BoundColumn DataField="nCustomerNumber" /><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="dlSuccessRatio" /><asp:ButtonColumn CommandName="Select" Text="选择" /></Columns></asp:DataGrid>
<asp:Label ID="Label2" runat="server" />
</form>
</body>
</html>
