<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCProjectDetail" %>
<asp:TextBox ID="txtsLandNo" runat="server" />
<asp:TextBox ID="txtsProjectName" runat="server" />
<asp:TextBox ID="txtsDesignUsage" runat="server" />
<asp:TextBox ID="txtsLogoPicture" runat="server" />
<asp:TextBox ID="txtdlLandArea" runat="server" />
<asp:TextBox ID="txtsPlace" runat="server" />
<asp:TextBox ID="txtdlBaseArea" runat="server" />
<asp:TextBox ID="txtdtCreateDate" runat="server" />
<asp:TextBox ID="txtdlPublicArea" runat="server" />
<asp:TextBox ID="txtsLandObtainMetod" runat="server" />
<asp:TextBox ID="txtdlBuildArea" runat="server" />
<asp:TextBox ID="txtsLandUsingCertType" runat="server" />
<asp:TextBox ID="txtsLandUsingCertNo" runat="server" />
<asp:TextBox ID="txtsPlanCertNo" runat="server" />
<asp:TextBox ID="txtsBuildStyle" runat="server" />
<asp:TextBox ID="txtsSaleCertType" runat="server" />
<asp:TextBox ID="txtdtBeginSale" runat="server" />
<asp:TextBox ID="txtsExportSaleCertNo" runat="server" />
<asp:TextBox ID="txtdlSubscription" runat="server" />
<asp:TextBox ID="txtsBuildCertNo" runat="server" />
<asp:TextBox ID="txtdlSincerityAmount" runat="server" />
<asp:TextBox ID="txtdtBeginUsingTime" runat="server" />
<asp:TextBox ID="txtdtEndUsingTime" runat="server" />
<asp:TextBox ID="txtsEstablishment" runat="server" />
<asp:Label ID="lblnCityID" runat="server" />
<asp:Label ID="lblsLandNo" runat="server" />
<asp:Label ID="lblsProjectName" runat="server" />
<asp:Label ID="lblsDesignUsage" runat="server" />
<asp:Label ID="lblsLogoPicture" runat="server" />
<asp:Label ID="lbldlLandArea" runat="server" />
<asp:Label ID="lblsPlace" runat="server" />
<asp:Label ID="lbldlBaseArea" runat="server" />
<asp:Label ID="lbldtCreateDate" runat="server" />
<asp:Label ID="lbldlPublicArea" runat="server" />
<asp:Label ID="lblsLandObtainMetod" runat="server" />
<asp:Label ID="lbldlBuildArea" runat="server" />
<asp:Label ID="lblsLandUsingCertType" runat="server" />
<asp:Label ID="lblsSaleCertType" runat="server" />
<asp:Label ID="lblsBuildStyle" runat="server" />
<asp:Label ID="lblsSaleCertNo" runat="server" />
<asp:Label ID="lbldtBeginSale" runat="server" />
<asp:Label ID="lblsExportSaleCertNo" runat="server" />
<asp:Label ID="lbldlSubscription" runat="server" />
<asp:Label ID="lblsBuildCertNo" runat="server" />
<asp:Label ID="lbldlSincerityAmount" runat="server" />
<asp:Label ID="lblnRoundTypeID" runat="server" />
<asp:Label ID="lbldtEndUsingTime" runat="server" />
<asp:Label ID="lblsEstablishment" runat="server" />
<asp:Label ID="lblsStatus" runat="server" />
<asp:Label ID="lblsDescription" runat="server" />
<asp:Label ID="lblsLandUsingCertNo" runat="server" />
<asp:TextBox ID="txtSaleCertType" runat="server" />
<asp:Label ID="lblsPlanCertNo" runat="server" />
<asp:DropDownList ID="ddlStatus" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:TextBox ID="txtsDescription" runat="server" />
<asp:Label ID="lblnCompanyID" runat="server" />
<asp:DropDownList ID="ddlCompanyName" DataTextField="sCompanyName" DataValueField="nCompanyID" runat="server" />
<asp:TextBox ID="txtnCompanyID" runat="server" />
<asp:TextBox ID="txtnCityID" runat="server" />
<asp:Label ID="lbldtBeginUsingTime" runat="server" />
<asp:RequiredFieldValidator ID="rfvProjectName" runat="server" ControlToValidate="txtsProjectName" />
<asp:TextBox ID="txtnProjectID" runat="server" />
<asp:DropDownList ID="ddlRoundType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
<asp:TextBox ID="txtsCityName" runat="server" />
<asp:TextBox ID="txtSaveStatus" runat="server" />
<asp:ValidationSummary ID="vdsProject" runat="server" />
<asp:RangeValidator ID="rgvCreatedate" runat="server" ControlToValidate="txtdtCreateDate" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="创建日期不是有效的日期！" />
<asp:RangeValidator ID="rgvBeginSale" runat="server" ControlToValidate="txtdtBeginSale" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="开盘日期不是有效的日期！" />
<asp:RangeValidator ID="rgvBeginUsingTime" runat="server" ControlToValidate="txtdtBeginUsingTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="土地使用开始日期不是有效的日期！" />
<asp:RangeValidator ID="rgvEndUsingTime" runat="server" ControlToValidate="txtdtEndUsingTime" Type="Date" MinimumValue="1900-01-01" MaximumValue="9999-12-31" ErrorMessage="土地使用结束日期不是有效的日期！" />
<asp:RegularExpressionValidator ID="revLandArea" runat="server" ControlToValidate="txtdlLandArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="占地面积必须是数字！" />
<asp:RegularExpressionValidator ID="revBaseArea" runat="server" ControlToValidate="txtdlBaseArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="基底面积必须是数字！" />
<asp:RegularExpressionValidator ID="revPublicArea" runat="server" ControlToValidate="txtdlPublicArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="公共面积必须是数字！" />
<asp:RegularExpressionValidator ID="revBuildArea" runat="server" ControlToValidate="txtdlBuildArea" ValidationExpression="\d+(\.\d+)?" ErrorMessage="建筑面积必须是数字！" />
<asp:RegularExpressionValidator ID="revSubscription" runat="server" ControlToValidate="txtdlSubscription" ValidationExpression="\d+(\.\d+)?" ErrorMessage="定金必须是数字！" />
<asp:RegularExpressionValidator ID="revSincerityAmount" runat="server" ControlToValidate="txtdlSincerityAmount" ValidationExpression="\d+(\.\d+)?" ErrorMessage="诚意金必须是数字！" />
<asp:Label ID="lblRoundDigit" runat="server" />
<asp:TextBox ID="txtnRoundDigit" runat="server" />
<asp:Label ID="lbldtDevelopEngConPreNo" runat="server" />
<asp:Label ID="lblnCarTotal" runat="server" />
<asp:Label ID="lblsLandUsingSaleContNo" runat="server" />
<asp:TextBox ID="txtnCarTotal" runat="server" />
<asp:RangeValidator ID="rgvRoundDigit" runat="server" ControlToValidate="txtnRoundDigit" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="取整位数必须是整数！" />
<asp:TextBox ID="txtsLandUsingSaleContNo" runat="server" />
<asp:TextBox ID="txtdtPublicLandUsingCertNoGetDate" runat="server" />
<asp:TextBox ID="txtdtDevelopEngProPreNoGetDate" runat="server" />
<asp:Label ID="lblsPublicLandUsingCertNo" runat="server" />
<asp:Label ID="lblsDevelopEngProPreNo" runat="server" />
<asp:TextBox ID="txtsDevelopEngProPreNo" runat="server" />
<asp:Label ID="lblsDevelopEngConPreNo" runat="server" />
<asp:TextBox ID="txtsDevelopEngConPreNo" runat="server" />
<asp:Label ID="lblsMerchandiseSellPreNo" runat="server" />
<asp:TextBox ID="txtsMerchandiseSellPreNo" runat="server" />
<asp:TextBox ID="txtsDevelopUsingLandProPreNo" runat="server" />
<asp:Label ID="lblsDevelopUsingLandProPreNo" runat="server" />
<asp:TextBox ID="txtdtDevelopUsingLandProPreNoGetDate" runat="server" />
<asp:TextBox ID="txtdtDevelopEngConPreNoGetDate" runat="server" />
<asp:TextBox ID="txtdtMerchandiseSellPreNoGetDate" runat="server" />
<asp:TextBox ID="txtsPublicLandUsingCertNo" runat="server" />
