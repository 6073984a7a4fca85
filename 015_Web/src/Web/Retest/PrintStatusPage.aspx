<%@ Page Language="C#" AutoEventWireup="false" Inherits="Web.Retest.PrintStatusPage" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="Stubs.WebControls" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:DataGrid ID="dgData" runat="server" />
<input type="image" id="Image3" runat="server" />
<asp:DropDownList ID="drpCollege" runat="server" AutoPostBack="true" />
<asp:DropDownList ID="drpMajor" runat="server" AutoPostBack="true" />
<asp:LinkButton ID="cmdRefresh" runat="server" />
<input type="image" id="Image2" runat="server" />
<asp:TextBox ID="txtPrintedPassFail" runat="server" />
<asp:TextBox ID="txtPrintedCount" runat="server" />
<asp:TextBox ID="txtUnprintedPassFail" runat="server" />
<asp:TextBox ID="txtUnprintedCount" runat="server" />
<asp:TextBox ID="txtTotalScore" runat="server" />
<asp:TextBox ID="txtAvailPassFail" runat="server" />
<asp:TextBox ID="txtAvailSubjects" runat="server" />
<asp:TextBox ID="txtAvailScore" runat="server" />
<asp:TextBox ID="txtAvailCount" runat="server" />
<asp:TextBox ID="txtTotalSubjects" runat="server" />
<asp:TextBox ID="txtRemarkTotal" runat="server" />
<asp:TextBox ID="txtTotalCount" runat="server" />
<asp:TextBox ID="txtRemark" runat="server" />
<asp:Button ID="btnGx" runat="server" />
<asp:TextBox ID="txtTotalPassFail" runat="server" />
<asp:DataGrid ID="dgData1" runat="server" />
<webdiyer:AspNetPager ID="pager1" runat="server" />
<asp:HyperLink ID="lnkExit" runat="server" />
<asp:TextBox ID="txtExamineeSearch" runat="server" />
<asp:DropDownList ID="drpYear" runat="server" AutoPostBack="true" />
<input type="image" id="Image1" runat="server" />
<asp:LinkButton ID="cmdAdd" runat="server" />
<asp:HyperLink ID="cmdExit" runat="server" />
<asp:Button ID="btnConfirmScore" runat="server" />
<asp:Button ID="btnCancelScore" runat="server" />
<asp:LinkButton ID="cmdPint" runat="server" />
<asp:LinkButton ID="cmdPrintReceipt" runat="server" />
<asp:LinkButton ID="cmdPrintLabel8" runat="server" />
<asp:LinkButton ID="cmdPrintLabel3" runat="server" />
<asp:LinkButton ID="cmdPrintExamNotice" runat="server" />
<asp:LinkButton ID="cmdPrintScoreList" runat="server" />
<asp:DropDownList ID="drpdyList" runat="server">
<asp:ListItem Value="1" Text="邮寄登记表" />
<asp:ListItem Value="2" Text="地址标签(每页8个)" />
<asp:ListItem Value="3" Text="地址标签(每页3个)" />
<asp:ListItem Value="4" Text="交接单" />
<asp:ListItem Value="5" Text="调剂外校统计表" />
<asp:ListItem Value="6" Text="寄送试卷考生及科目查找清单" />
</asp:DropDownList>
<asp:LinkButton ID="Linkbutton1" runat="server" />
<asp:LinkButton ID="btnSave" runat="server" />
<asp:RadioButton ID="rdoReceivedTime" runat="server" />
<asp:RadioButton ID="rdoSummaryTable" runat="server" />
<webdiyer:AspNetPager ID="pager" runat="server" />
<asp:LinkButton ID="Linkbutton2" runat="server" />
</form>
</body>
</html>
