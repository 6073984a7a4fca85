<%@ Page Language="C#" AutoEventWireup="false" ClassName="ContractPutOnRecords_aspx" Inherits="Web.Sales.ContractPutOnRecords" %>
<html>
<head><title></title></head>
<body>
<form runat="server">
<asp:Image ID="Image2" runat="server" />
<asp:TextBox ID="txtPreSaleRegisteCount" runat="server" />
<asp:TextBox ID="txtContractBookCount" runat="server" />
<asp:TextBox ID="txtContractBookCopyCount" runat="server" />
<asp:TextBox ID="txtProcessID" runat="server" />
<asp:TextBox ID="txtContractID" runat="server" />
<asp:TextBox ID="txtHouseID" runat="server" />
<asp:ImageButton ID="ImgBtnAdd" runat="server" AlternateText="完成" />
<asp:ImageButton ID="ibtCancel" runat="server" AlternateText="取消" />
<asp:ImageButton ID="ibtPrint" runat="server" AlternateText="打印" />
<asp:ImageButton ID="ibtnSave" runat="server" AlternateText="保存" />
<asp:TextBox ID="txtFinishTime" runat="server" />
<asp:TextBox ID="txtFinishTimeLimit" runat="server" />
<asp:Panel ID="Panel2" runat="server" />
</form>
</body>
</html>
