<%@ Page Language="C#" AutoEventWireup="false" ClassName="RelieveAgreement_aspx" Inherits="Web.Sales.RelieveAgreement" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
办理人 <asp:TextBox ID="txtTransactName" runat="server" />
备注 <asp:TextBox ID="txtRemark" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:TextBox ID="txtContractID" style="display:none" runat="server" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
办理日期 <asp:TextBox ID="txtTransactData" runat="server" />
</form>
</body>
</html>
