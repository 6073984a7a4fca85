<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Financial.FinancialSettingLeft" %>
<asp:HyperLink ID="hlBankNameSet" runat="server" Text="银行设置" />
<asp:HyperLink ID="hlBankAccountSet" runat="server" Text="银行账号设置" />
<asp:HyperLink ID="hlFinanceAccountSet" runat="server" Text="账套设置" />
<asp:HyperLink ID="hlFinanceAllot" runat="server" Text="账套分配" />
<asp:HyperLink ID="hlAccountSet" runat="server" Text="会计科目设置" />
<asp:HyperLink ID="hlAccountDetailSet" runat="server" Text="科目明细设置" />
<asp:HyperLink ID="hlSumProjectSet" runat="server" Text="核算项目设置" />
<asp:HyperLink ID="HyperLink1" runat="server" />
<asp:HyperLink ID="hlCurrencySet" runat="server" Text="币种设置" />
<asp:HyperLink ID="Hyperlink2" runat="server" />
<asp:HyperLink ID="Hyperlink3" runat="server" />
<asp:HyperLink ID="Hyperlink4" runat="server" />
<asp:HyperLink ID="hlBalanceTypeSet" runat="server" Text="结算方式设置" />
