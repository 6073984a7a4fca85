<%@ Page Language="C#" AutoEventWireup="false" ClassName="ClubSeekClubMember_aspx" Inherits="CALDETEC.Web.Club.ClubSeekClubMember" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:ImageButton ID="ImageButton6" runat="server" />
<asp:Label ID="lblListCustomer1" runat="server" />
<asp:Label ID="lblListTotalCustomer" runat="server" />
<asp:Label ID="lblListCustomer2" runat="server" />
<asp:Label ID="lblCustomer3" runat="server" />
<asp:Label ID="lblCureent" runat="server" />
<asp:Label ID="lblCustomer4" runat="server" />
<asp:Label ID="lblsName" runat="server" />
<asp:TextBox ID="txtsName" runat="server" />
<asp:TextBox ID="txtsNameSpell" runat="server" />
<asp:Label ID="lblsTelephone" runat="server" />
<asp:TextBox ID="txtsTelephone" runat="server" />
<asp:Label ID="lblIdCard" runat="server" />
<asp:TextBox ID="txtsIDCard" runat="server" />
<asp:TextBox ID="txtQryType" runat="server" />
<asp:TextBox ID="txtSpell" runat="server" />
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
<asp:ImageButton ID="ibtZ" runat="server" />
<asp:ListBox ID="lstCust" runat="server" />
<asp:ImageButton ID="ibtSave" runat="server" />
<asp:ImageButton ID="ibtCancel" runat="server" />
<asp:TextBox ID="txtsMemberActivityID" runat="server" />
<asp:Label ID="Label1" runat="server" />
<asp:DataGrid ID="dgdClubMember" runat="server" AutoGenerateColumns="false"><Columns><asp:BoundColumn DataField="nMasterCustomerID" /><asp:TemplateColumn><ItemTemplate><asp:CheckBox ID="chkData3" runat="server" /></ItemTemplate></asp:TemplateColumn><asp:BoundColumn DataField="sName" /><asp:BoundColumn DataField="sClubNo" /><asp:BoundColumn DataField="sTelephone" /><asp:BoundColumn DataField="sCertificateNo" /></Columns></asp:DataGrid>
</form>
</body>
</html>
