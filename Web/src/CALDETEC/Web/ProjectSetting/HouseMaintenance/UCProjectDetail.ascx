<%@ Control Language="C#" AutoEventWireup="false" Inherits="CALDETEC.Web.ProjectSetting.HouseMaintenance.UCProjectDetail" %>
地块编号 <asp:TextBox ID="txtsLandNo" runat="server" />
项目名称 <asp:TextBox ID="txtsProjectName" runat="server" />
设计用途 <asp:TextBox ID="txtsDesignUsage" runat="server" />
标志图片 <asp:TextBox ID="txtsLogoPicture" runat="server" />
占地面积 <asp:TextBox ID="txtdlLandArea" runat="server" />
地点 <asp:TextBox ID="txtsPlace" runat="server" />
基底面积 <asp:TextBox ID="txtdlBaseArea" runat="server" />
创建日期 <asp:TextBox ID="txtdtCreateDate" runat="server" />
公摊面积 <asp:TextBox ID="txtdlPublicArea" runat="server" />
土地取得方式 <asp:TextBox ID="txtsLandObtainMetod" runat="server" />
建筑面积 <asp:TextBox ID="txtdlBuildArea" runat="server" />
土地使用证类型 <asp:TextBox ID="txtsLandUsingCertType" runat="server" />
土地使用证号 <asp:TextBox ID="txtsLandUsingCertNo" runat="server" />
规划许可证号 <asp:TextBox ID="txtsPlanCertNo" runat="server" />
建筑风格 <asp:TextBox ID="txtsBuildStyle" runat="server" />
预售证类型 <asp:TextBox ID="txtsSaleCertType" runat="server" />
开盘日期 <asp:TextBox ID="txtdtBeginSale" runat="server" />
外销证号 <asp:TextBox ID="txtsExportSaleCertNo" runat="server" />
定金 <asp:TextBox ID="txtdlSubscription" runat="server" />
施工许可证号 <asp:TextBox ID="txtsBuildCertNo" runat="server" />
诚意金 <asp:TextBox ID="txtdlSincerityAmount" runat="server" />
土地使用开始日期 <asp:TextBox ID="txtdtBeginUsingTime" runat="server" />
土地使用结束日期 <asp:TextBox ID="txtdtEndUsingTime" runat="server" />
编制 <asp:TextBox ID="txtsEstablishment" runat="server" />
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
预售证号 <asp:TextBox ID="txtSaleCertType" runat="server" />
<asp:Label ID="lblsPlanCertNo" runat="server" />
状态 <asp:DropDownList ID="ddlStatus" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
描述 <asp:TextBox ID="txtsDescription" runat="server" />
<asp:Label ID="lblnCompanyID" runat="server" />
公司 <asp:DropDownList ID="ddlCompanyName" DataTextField="sCompanyName" DataValueField="nCompanyID" runat="server" />
<asp:TextBox ID="txtnCompanyID" style="display:none" runat="server" />
<asp:TextBox ID="txtnCityID" style="display:none" runat="server" />
<asp:Label ID="lbldtBeginUsingTime" runat="server" />
<asp:RequiredFieldValidator ID="rfvProjectName" runat="server" ControlToValidate="txtsProjectName" />
<asp:TextBox ID="txtnProjectID" style="display:none" runat="server" />
取整方式 <asp:DropDownList ID="ddlRoundType" DataTextField="sParameterValue" DataValueField="nID" runat="server" />
城市 <asp:TextBox ID="txtsCityName" runat="server" />
<asp:TextBox ID="txtSaveStatus" style="display:none" runat="server" />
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
取整位数 <asp:TextBox ID="txtnRoundDigit" runat="server" />
<asp:Label ID="lbldtDevelopEngConPreNo" runat="server" />
<asp:Label ID="lblnCarTotal" runat="server" />
<asp:Label ID="lblsLandUsingSaleContNo" runat="server" />
车位总数 <asp:TextBox ID="txtnCarTotal" runat="server" />
<asp:RangeValidator ID="rgvRoundDigit" runat="server" ControlToValidate="txtnRoundDigit" Type="Integer" MinimumValue="0" MaximumValue="2147483647" ErrorMessage="取整位数必须是整数！" />
土地出让合同号 <asp:TextBox ID="txtsLandUsingSaleContNo" runat="server" />
国有土地使用证取得日期 <asp:TextBox ID="txtdtPublicLandUsingCertNoGetDate" runat="server" />
建设工程规划许可证取得日期 <asp:TextBox ID="txtdtDevelopEngProPreNoGetDate" runat="server" />
<asp:Label ID="lblsPublicLandUsingCertNo" runat="server" />
<asp:Label ID="lblsDevelopEngProPreNo" runat="server" />
建设工程规划许可证号 <asp:TextBox ID="txtsDevelopEngProPreNo" runat="server" />
<asp:Label ID="lblsDevelopEngConPreNo" runat="server" />
建设工程施工许可证号 <asp:TextBox ID="txtsDevelopEngConPreNo" runat="server" />
<asp:Label ID="lblsMerchandiseSellPreNo" runat="server" />
商品房预售许可证号 <asp:TextBox ID="txtsMerchandiseSellPreNo" runat="server" />
建设用地规划许可证号 <asp:TextBox ID="txtsDevelopUsingLandProPreNo" runat="server" />
<asp:Label ID="lblsDevelopUsingLandProPreNo" runat="server" />
建设用地规划许可证取得日期 <asp:TextBox ID="txtdtDevelopUsingLandProPreNoGetDate" runat="server" />
建设工程施工许可证取得日期 <asp:TextBox ID="txtdtDevelopEngConPreNoGetDate" runat="server" />
商品房预售许可证取得日期 <asp:TextBox ID="txtdtMerchandiseSellPreNoGetDate" runat="server" />
国有土地使用证号 <asp:TextBox ID="txtsPublicLandUsingCertNo" runat="server" />
