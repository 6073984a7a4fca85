/*
 * Shows one applicant's registration record read-only. On the first request it builds a single SQL
 * query keyed by the ksbh query-string value, turns code columns into display text through lookup
 * subqueries, and copies the first result row into the page's labels. String columns are
 * HTML-encoded in place, except four delimited columns, which are split and encoded piece by piece
 * before being spread across numbered label series. The unit name comes from a separate scalar
 * query. OnInit wires Page_Load, which calls BindData only when the request is not a postback.
 */
using System;
using System.Data;
using System.Web.UI;
using Admissions5.SystemFramework;
using Admissions5.Component;

namespace Web.Enrollment
{
	/// <summary>
    /// 报名信息
	/// </summary>
    public class bmxxView_bs :System.Web.UI.Page
	{
        #region 页面元素
        protected System.Web.UI.WebControls.Label Gender;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label Ethnicity;
        protected System.Web.UI.WebControls.Label NamePinyin;
        /// <summary>
        /// Shows the hf column. The query yields 否 only when hfm is '0', so a NULL hfm displays as
        /// 是.
        /// </summary>
        protected System.Web.UI.WebControls.Label ApprovalFlag;
        /// <summary>
        /// Receives the ksly lookup text resolved from kslym in the dm_ksly_bs subquery.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblksly;
        protected System.Web.UI.WebControls.Label IdType;
        protected System.Web.UI.WebControls.Label IdNumber;
        protected System.Web.UI.WebControls.Label BirthDate;
        protected System.Web.UI.WebControls.Label PoliticalStatus;
        protected System.Web.UI.WebControls.Label MilitaryServiceStatus;
        protected System.Web.UI.WebControls.Label BirthPlace;
        protected System.Web.UI.WebControls.Label NativePlace;
        protected System.Web.UI.WebControls.Label HukouLocation;
        protected System.Web.UI.WebControls.Label DispatchLocation;
        protected System.Web.UI.WebControls.Label FileUnit;
        protected System.Web.UI.WebControls.Label FileUnitAddress;
        protected System.Web.UI.WebControls.Label FileUnitPostcode;
        /// <summary>
        /// The five WorkDate/WorkUnit/WorkPosition sets are filled in position order from the split
        /// xxgzjl column: entry n uses pieces 3n, 3n+1 and 3n+2.
        /// </summary>
        protected System.Web.UI.WebControls.Label WorkDate0;
        protected System.Web.UI.WebControls.Label WorkDate1;
        protected System.Web.UI.WebControls.Label WorkDate2;
        protected System.Web.UI.WebControls.Label WorkDate3;
        protected System.Web.UI.WebControls.Label WorkDate4;
        /// <summary>
        /// The Punishment Date/Unit/Detail sets follow the same three-pieces-per-entry layout,
        /// taken from the split jlcf column.
        /// </summary>
        protected System.Web.UI.WebControls.Label PunishmentDate0;
        protected System.Web.UI.WebControls.Label PunishmentDate1;
        protected System.Web.UI.WebControls.Label PunishmentDate2;
        protected System.Web.UI.WebControls.Label PunishmentDate3;
        protected System.Web.UI.WebControls.Label PunishmentDate4;
        protected System.Web.UI.WebControls.Label PunishmentUnit0;
        protected System.Web.UI.WebControls.Label PunishmentUnit1;
        protected System.Web.UI.WebControls.Label PunishmentUnit2;
        protected System.Web.UI.WebControls.Label PunishmentUnit3;
        protected System.Web.UI.WebControls.Label PunishmentUnit4;
        protected System.Web.UI.WebControls.Label PunishmentDetail0;
        protected System.Web.UI.WebControls.Label PunishmentDetail1;
        protected System.Web.UI.WebControls.Label PunishmentDetail2;
        protected System.Web.UI.WebControls.Label PunishmentDetail3;
        protected System.Web.UI.WebControls.Label PunishmentDetail4;
        protected System.Web.UI.WebControls.Label WorkUnit0;
        protected System.Web.UI.WebControls.Label WorkPosition0;
        protected System.Web.UI.WebControls.Label WorkUnit1;
        protected System.Web.UI.WebControls.Label WorkPosition1;
        protected System.Web.UI.WebControls.Label WorkUnit2;
        protected System.Web.UI.WebControls.Label WorkPosition2;
        protected System.Web.UI.WebControls.Label WorkUnit3;
        protected System.Web.UI.WebControls.Label WorkPosition3;
        protected System.Web.UI.WebControls.Label WorkUnit4;
        protected System.Web.UI.WebControls.Label WorkPosition4;
        /// <summary>
        /// The Family Name/Relation/WorkUnit/Phone sets take four pieces per entry from the split
        /// jtcy column, so entry n starts at piece 4n (pieces 0 to 19 in total).
        /// </summary>
        protected System.Web.UI.WebControls.Label FamilyName0;
        protected System.Web.UI.WebControls.Label FamilyName1;
        protected System.Web.UI.WebControls.Label FamilyName2;
        protected System.Web.UI.WebControls.Label FamilyName3;
        protected System.Web.UI.WebControls.Label FamilyName4;
        protected System.Web.UI.WebControls.Label FamilyRelation0;
        protected System.Web.UI.WebControls.Label FamilyRelation1;
        protected System.Web.UI.WebControls.Label FamilyRelation2;
        protected System.Web.UI.WebControls.Label FamilyRelation3;
        protected System.Web.UI.WebControls.Label FamilyRelation4;
        protected System.Web.UI.WebControls.Label FamilyWorkUnit0;
        protected System.Web.UI.WebControls.Label FamilyWorkUnit1;
        protected System.Web.UI.WebControls.Label FamilyWorkUnit2;
        protected System.Web.UI.WebControls.Label FamilyWorkUnit3;
        protected System.Web.UI.WebControls.Label FamilyWorkUnit4;
        protected System.Web.UI.WebControls.Label FamilyPhone0;
        protected System.Web.UI.WebControls.Label FamilyPhone1;
        /// <summary>
        /// PublicationName and PaperTitle take two pieces per entry from the split fblwzz column,
        /// so entry n uses pieces 2n and 2n+1.
        /// </summary>
        protected System.Web.UI.WebControls.Label PublicationName0;
        protected System.Web.UI.WebControls.Label PublicationName1;
        protected System.Web.UI.WebControls.Label PublicationName2;
        protected System.Web.UI.WebControls.Label PublicationName3;
        protected System.Web.UI.WebControls.Label PublicationName4;
        protected System.Web.UI.WebControls.Label PaperTitle0;
        protected System.Web.UI.WebControls.Label PaperTitle1;
        protected System.Web.UI.WebControls.Label PaperTitle2;
        protected System.Web.UI.WebControls.Label PaperTitle3;
        protected System.Web.UI.WebControls.Label PaperTitle4;
        protected System.Web.UI.WebControls.Label FamilyPhone2;
        protected System.Web.UI.WebControls.Label FamilyPhone3;
        protected System.Web.UI.WebControls.Label FamilyPhone4;
        protected System.Web.UI.WebControls.Label UndergradDegreeUnit;
        protected System.Web.UI.WebControls.Label UndergradMajor;
        protected System.Web.UI.WebControls.Label UndergradDegreeDate;
        protected System.Web.UI.WebControls.Label UndergradCertNumber;
        protected System.Web.UI.WebControls.Label BachelorGraduateUnit;
        protected System.Web.UI.WebControls.Label BachelorMajor;
        protected System.Web.UI.WebControls.Label BachelorGraduateDate;
        protected System.Web.UI.WebControls.Label BachelorCertNumber;
        protected System.Web.UI.WebControls.Label UndergradStudyForm;
        protected System.Web.UI.WebControls.Label MasterDegreeUnit;
        protected System.Web.UI.WebControls.Label MasterMajor;
        protected System.Web.UI.WebControls.Label MasterDegreeDate;
        protected System.Web.UI.WebControls.Label MasterCertNumber;
        protected System.Web.UI.WebControls.Label MasterGraduateUnit;
        protected System.Web.UI.WebControls.Label MasterGraduateMajor;
        protected System.Web.UI.WebControls.Label MasterGraduateDate;
        protected System.Web.UI.WebControls.Label MasterGraduateCertNumber;
        protected System.Web.UI.WebControls.Label CombinedDegreeName;
        protected System.Web.UI.WebControls.Label CombinedEducation;
        protected System.Web.UI.WebControls.Label RegistrationNumber;
        protected System.Web.UI.WebControls.Label UnitName;
        protected System.Web.UI.WebControls.Label ApplyCollege;
        protected System.Web.UI.WebControls.Label ApplyMajorCode;
        protected System.Web.UI.WebControls.Label ApplyMajor;
        protected System.Web.UI.WebControls.Label ApplyTutorName;
        protected System.Web.UI.WebControls.Label ApplyResearchDirection;
        protected System.Web.UI.WebControls.Label ExamMethod;
        protected System.Web.UI.WebControls.Label ApplyCategory;
        protected System.Web.UI.WebControls.Label ExamPlanNumber;
        protected System.Web.UI.WebControls.Label CreditUnit;
        protected System.Web.UI.WebControls.Label ContactAddress;
        protected System.Web.UI.WebControls.Label ContactPostcode;
        protected System.Web.UI.WebControls.Label LandlinePhone;
        protected System.Web.UI.WebControls.Label MobilePhone;
        protected System.Web.UI.WebControls.Label ContactEmail;
        protected System.Web.UI.WebControls.Label ForeignLangCode;
        protected System.Web.UI.WebControls.Label ForeignLangName;
        protected System.Web.UI.WebControls.Label ExtraSubjectCode1;
        protected System.Web.UI.WebControls.Label ExtraSubjectName1;
        protected System.Web.UI.WebControls.Label ExtraSubjectCode2;
        protected System.Web.UI.WebControls.Label ExtraSubjectName2;
        protected System.Web.UI.WebControls.Label FullName;
        #endregion

		/// <summary>
		/// Labels keep their Text in view state across postbacks, so the data is bound only once.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack) BindData();
		}
        #region 绑定控件
        //绑定数据
        private void BindData()
        {
            // The statement is one SELECT over zs_bbk aliased a. Every subquery is a scalar
            // lookup: a code with no match gives NULL, which ToString later shows as an empty
            // label, and each subquery must return at most one row.
            string strsql;
            // A NULL xbm is treated as '1' and shown as 男. Any other value is shown as 女.
            strsql = "select a.xm,case when isnull(a.xbm,'1')='1' then '男' else '女' end xb,";
            strsql += "case when isnull(hfm,'')='0' then '否' else '是' end hf,";
            strsql += "mz=(select mz from dm_mz where mzm=a.mzm),xmpy,ksly=(select ksly from dm_ksly_bs where kslym=a.kslym),";
            strsql += "zjlx=(select zjlx from dm_zjlxm where zjlxm=a.zjlx),";
            // Style 120 renders the date as yyyy-mm-dd plus a time, and varchar(10) keeps only the
            // date part.
            strsql += "convert(varchar(10),csrq,120) as csrq,";
            strsql += "zzmm=(select zzmm from dm_zzmm where zzmmm=a.zzmmm),";
            // A NULL or empty xyjrm shows 否, and '1' and '2' map to their texts. Any other value
            // matches no WHEN, so the result is NULL and the label is blank.
            strsql += "case when isnull(xyjrm,'')='' then '否' when isnull(xyjrm,'')='1' then '军队在职干部' when isnull(xyjrm,'')='2' then '军校学员' end xyjr,";
            strsql += "zjhm,csd=(select dmmc from dm_jg where dm=a.csdm),";
            strsql += "jgd=(select dmmc from dm_jg where dm=a.jgdm),";
            strsql += "hkszd=(select dmmc from dm_jg where dm=a.hkszdm),";
            strsql += "daszd=(select dmmc from dm_jg where dm=a.daszdm),daszdw,";
            // xxgzjl, jlcf, jtcy and fblwzz come back raw. BindData splits them into pieces later,
            // and they are excluded from the bulk encoding below.
            strsql += "daszdwdz,daszdwyzbm,xxgzjl,jlcf,jtcy,fblwzz,xsxwdw,xsxwzymc,";
            strsql += "xsxwny,xsxwzsbh,bkbydwmc,bkbyzymc,bkbyny,bkbyzsbh,bkxxxs=(select dmmc from dm_bkxxxs_bs where dm=a.bkxxxs),";
            strsql += "ssxwdw,ssxwzymc,ssxwny,ssxwzsbh,ssbydw,ssbyzymc,ssbyny,ssbyzsbh,";
            strsql += "zhxw=(select dmmc from dm_xwlx_bs where dm=a.xwm),zhxl=(select xl from dm_zhxl_bs where xlm=a.xlm),";
            strsql += "zcxh,bkyx=(select yxmc from zs_bs_yxsh where yxsh=a.bkyxsm),bkzydm,";
            strsql += "bkzymc=(select zymc from zs_bs_zydm where yxsh=a.bkyxsm and zydm=a.bkzydm),";
            // bkbdxm is aliased dsxm, and ApplyTutorName reads it under that alias.
            strsql += "bkbdxm dsxm,";
            // The research-direction lookup is keyed by college, major and direction codes
            // together, so a mismatch in any one of them leaves the label blank.
            strsql += "bkyjfx=(select yjfxmc from zs_bs_yjfx where yxsh=a.bkyxsm and zydm=a.bkzydm and yjfxm=a.bkyjfxm),";
            strsql += "ksfs=(select dmmc from dm_ksfs_bs where dm=a.ksfsm),bklb=(select bklb from dm_bklbm_bs where bklbm=a.bklbm),";
            strsql += "zxjh=(select zxjh from dm_zxjh where zxjhm=a.zxjh),dxwpdw,txdz,yzbm,lxdh,yddh,dzxx";
            strsql += ",wgym,wgymc,ywk1m,ywk1mc,ywk2m,ywk2mc";
            // The filter value comes from the ksbh query-string parameter. Each single quote in it
            // is doubled so that it stays inside the SQL string literal.
            strsql += " from zs_bbk a where ksbh='" + Tools.IsNull(Request.QueryString["ksbh"],"").ToString().Replace("'", "''")  + "'";
            Comm cm = new Comm();
            // Only the first table of the result is used, and later only its first row is shown if
            // several rows match.
            DataTable dt = cm.GetList(strsql).Tables[0];
            // These four columns are left out of the bulk encoding. HtmlEncode can emit character
            // references containing '#', such as &#39; for an apostrophe, and the Replace below
            // would then treat that '#' as a separator and shift every later piece.
            string[] splitCols = new string[] { "xxgzjl", "jlcf", "jtcy", "fblwzz" };
            // Every string cell is encoded in place so the label assignments below can copy values
            // straight through. DBNull cells fail the is-string test and are left alone.
            foreach (DataRow row in dt.Rows)
                foreach (DataColumn col in dt.Columns)
                    if (row[col] is string && Array.IndexOf(splitCols, col.ColumnName) < 0)
                        row[col] = System.Web.HttpUtility.HtmlEncode((string)row[col]);
            // When no row matches, every label keeps its markup default and nothing else runs.
            if (dt.Rows.Count > 0)
            {
                FullName.Text = dt.Rows[0]["xm"].ToString();
                Gender.Text = dt.Rows[0]["xb"].ToString();
                ApprovalFlag.Text = dt.Rows[0]["hf"].ToString();
                Ethnicity.Text = dt.Rows[0]["mz"].ToString();
                NamePinyin.Text = dt.Rows[0]["xmpy"].ToString();
                lblksly.Text = dt.Rows[0]["ksly"].ToString();
                IdType.Text = dt.Rows[0]["zjlx"].ToString();
                IdNumber.Text = dt.Rows[0]["zjhm"].ToString();
                BirthDate.Text = dt.Rows[0]["csrq"].ToString();
                PoliticalStatus.Text = dt.Rows[0]["zzmm"].ToString();
                MilitaryServiceStatus.Text = dt.Rows[0]["xyjr"].ToString();
                BirthPlace.Text = dt.Rows[0]["csd"].ToString();
                NativePlace.Text = dt.Rows[0]["jgd"].ToString();
                HukouLocation.Text = dt.Rows[0]["hkszd"].ToString();
                DispatchLocation.Text = dt.Rows[0]["daszd"].ToString();
                FileUnit.Text = dt.Rows[0]["daszdw"].ToString();
                FileUnitAddress.Text = dt.Rows[0]["daszdwdz"].ToString();
                FileUnitPostcode.Text = dt.Rows[0]["daszdwyzbm"].ToString();

                //备注一
                string[] strXxgzjl, strJlcf, strJtcy, strFblwzz;
                // '#' and '|' both act as separators: "a#b|c" becomes the pieces a, b and c. An
                // empty or NULL value yields a single empty piece.
                string str = dt.Rows[0]["xxgzjl"].ToString().Replace("#", "|");
                strXxgzjl = str.Split('|');
                // Each piece is encoded after splitting, so text containing '#' characters cannot
                // change where the pieces are cut.
                for (int i = 0; i < strXxgzjl.Length; i++) strXxgzjl[i] = System.Web.HttpUtility.HtmlEncode(strXxgzjl[i]);
                // A value with no separator yields one piece, and the whole block is skipped,
                // leaving the labels blank.
                if (strXxgzjl.Length > 1)
                {
                    // A shorter array throws IndexOutOfRangeException at the first missing index.
                    // The empty catch then stops the assignments, so labels before that point keep
                    // their pieces and the rest stay blank. For example, 7 pieces fill entries 0
                    // and 1 and only WorkDate2. Pieces beyond index 14 are ignored.
                    try
                    {
                        WorkDate0.Text = strXxgzjl[0].ToString();
                        WorkUnit0.Text = strXxgzjl[1].ToString();
                        WorkPosition0.Text = strXxgzjl[2].ToString();
                        WorkDate1.Text = strXxgzjl[3].ToString();
                        WorkUnit1.Text = strXxgzjl[4].ToString();
                        WorkPosition1.Text = strXxgzjl[5].ToString();
                        WorkDate2.Text = strXxgzjl[6].ToString();
                        WorkUnit2.Text = strXxgzjl[7].ToString();
                        WorkPosition2.Text = strXxgzjl[8].ToString();
                        WorkDate3.Text = strXxgzjl[9].ToString();
                        WorkUnit3.Text = strXxgzjl[10].ToString();
                        WorkPosition3.Text = strXxgzjl[11].ToString();
                        WorkDate4.Text = strXxgzjl[12].ToString();
                        WorkUnit4.Text = strXxgzjl[13].ToString();
                        WorkPosition4.Text = strXxgzjl[14].ToString();
                    }
                    catch
                    { }
                }
                //备注二
                str = dt.Rows[0]["jlcf"].ToString().Replace("#", "|");
                // The jlcf column is split the same way, on '#' or '|', and encoded per piece for
                // the same reason.
                strJlcf = str.Split('|');
                for (int i = 0; i < strJlcf.Length; i++) strJlcf[i] = System.Web.HttpUtility.HtmlEncode(strJlcf[i]);
                // This requires at least one separator, as with the work history above.
                if (strJlcf.Length > 1)
                {
                    // Missing trailing pieces end the assignments early and leave the remaining
                    // punishment labels blank.
                    try
                    {
                        PunishmentDate0.Text = strJlcf[0].ToString();
                        PunishmentUnit0.Text = strJlcf[1].ToString();
                        PunishmentDetail0.Text = strJlcf[2].ToString();
                        PunishmentDate1.Text = strJlcf[3].ToString();
                        PunishmentUnit1.Text = strJlcf[4].ToString();
                        PunishmentDetail1.Text = strJlcf[5].ToString();
                        PunishmentDate2.Text = strJlcf[6].ToString();
                        PunishmentUnit2.Text = strJlcf[7].ToString();
                        PunishmentDetail2.Text = strJlcf[8].ToString();
                        PunishmentDate3.Text = strJlcf[9].ToString();
                        PunishmentUnit3.Text = strJlcf[10].ToString();
                        PunishmentDetail3.Text = strJlcf[11].ToString();
                        PunishmentDate4.Text = strJlcf[12].ToString();
                        PunishmentUnit4.Text = strJlcf[13].ToString();
                        PunishmentDetail4.Text = strJlcf[14].ToString();
                    }
                    catch
                    { }
                }
                //备注三
                str = dt.Rows[0]["jtcy"].ToString().Replace("#", "|");
                // The jtcy column is split on '#' or '|' and each piece is encoded, in the same
                // way as the previous columns.
                strJtcy = str.Split('|');
                for (int i = 0; i < strJtcy.Length; i++) strJtcy[i] = System.Web.HttpUtility.HtmlEncode(strJtcy[i]);
                if (strJtcy.Length > 1)
                {
                    // A full set needs 20 pieces, four per family entry. With fewer, the catch
                    // stops filling at the first absent index, and pieces past index 19 are
                    // ignored.
                    try
                    {
                        FamilyName0.Text = strJtcy[0].ToString();
                        FamilyRelation0.Text = strJtcy[1].ToString();
                        FamilyWorkUnit0.Text = strJtcy[2].ToString();
                        FamilyPhone0.Text = strJtcy[3].ToString();
                        FamilyName1.Text = strJtcy[4].ToString();
                        FamilyRelation1.Text = strJtcy[5].ToString();
                        FamilyWorkUnit1.Text = strJtcy[6].ToString();
                        FamilyPhone1.Text = strJtcy[7].ToString();
                        FamilyName2.Text = strJtcy[8].ToString();
                        FamilyRelation2.Text = strJtcy[9].ToString();
                        FamilyWorkUnit2.Text = strJtcy[10].ToString();
                        FamilyPhone2.Text = strJtcy[11].ToString();
                        FamilyName3.Text = strJtcy[12].ToString();
                        FamilyRelation3.Text = strJtcy[13].ToString();
                        FamilyWorkUnit3.Text = strJtcy[14].ToString();
                        FamilyPhone3.Text = strJtcy[15].ToString();
                        FamilyName4.Text = strJtcy[16].ToString();
                        FamilyRelation4.Text = strJtcy[17].ToString();
                        FamilyWorkUnit4.Text = strJtcy[18].ToString();
                        FamilyPhone4.Text = strJtcy[19].ToString();
                    }
                    catch
                    { }
                }
                //备注四
                str = dt.Rows[0]["fblwzz"].ToString().Replace("#", "|");
                // The fblwzz column is split on '#' or '|' and encoded per piece, following the
                // same pattern.
                strFblwzz = str.Split('|');
                for (int i = 0; i < strFblwzz.Length; i++) strFblwzz[i] = System.Web.HttpUtility.HtmlEncode(strFblwzz[i]);
                if (strFblwzz.Length > 1)
                {
                    // This needs 10 pieces for all five publication pairs. A short list fills the
                    // leading pairs, and the empty catch swallows the overrun.
                    try
                    {
                        PublicationName0.Text = strFblwzz[0].ToString();
                        PaperTitle0.Text = strFblwzz[1].ToString();
                        PublicationName1.Text = strFblwzz[2].ToString();
                        PaperTitle1.Text = strFblwzz[3].ToString();
                        PublicationName2.Text = strFblwzz[4].ToString();
                        PaperTitle2.Text = strFblwzz[5].ToString();
                        PublicationName3.Text = strFblwzz[6].ToString();
                        PaperTitle3.Text = strFblwzz[7].ToString();
                        PublicationName4.Text = strFblwzz[8].ToString();
                        PaperTitle4.Text = strFblwzz[9].ToString();

                    }
                    catch
                    { }
                }

                //本专科学习
                UndergradDegreeUnit.Text = dt.Rows[0]["xsxwdw"].ToString();
                UndergradMajor.Text = dt.Rows[0]["xsxwzymc"].ToString();
                // The value is read as year then month: the first four characters, then 年, then
                // the next two, then 月. A non-empty value shorter than six characters makes
                // Substring throw, and this part has no catch.
                if (dt.Rows[0]["xsxwny"].ToString() != "")
                    UndergradDegreeDate.Text = dt.Rows[0]["xsxwny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["xsxwny"].ToString().Substring(4, 2) + "月";
                UndergradCertNumber.Text = dt.Rows[0]["xsxwzsbh"].ToString();

                BachelorGraduateUnit.Text = dt.Rows[0]["bkbydwmc"].ToString();
                BachelorMajor.Text =dt.Rows[0]["bkbyzymc"].ToString();
                // This uses the same year-month formatting and six-character precondition as the
                // date field above.
                if (dt.Rows[0]["bkbyny"].ToString() != "")
                    BachelorGraduateDate.Text = dt.Rows[0]["bkbyny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["bkbyny"].ToString().Substring(4, 2) + "月";
                BachelorCertNumber.Text = dt.Rows[0]["bkbyzsbh"].ToString();
                UndergradStudyForm.Text = dt.Rows[0]["bkxxxs"].ToString();

                MasterDegreeUnit.Text = dt.Rows[0]["ssxwdw"].ToString();
                MasterMajor.Text = dt.Rows[0]["ssxwzymc"].ToString();
                // This field follows the same formatting as the other year-month fields and needs
                // at least six characters when non-empty.
                if (dt.Rows[0]["ssxwny"].ToString() != "")
                    MasterDegreeDate.Text = dt.Rows[0]["ssxwny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["ssxwny"].ToString().Substring(4, 2) + "月";
                MasterCertNumber.Text = dt.Rows[0]["ssxwzsbh"].ToString();
                MasterGraduateUnit.Text = dt.Rows[0]["ssbydw"].ToString();
                MasterGraduateMajor.Text = dt.Rows[0]["ssbyzymc"].ToString();
                // This also follows the year-month formatting and needs at least six characters
                // when non-empty.
                if (dt.Rows[0]["ssbyny"].ToString()!="")
                    MasterGraduateDate.Text = dt.Rows[0]["ssbyny"].ToString().Substring(0, 4) + "年" + dt.Rows[0]["ssbyny"].ToString().Substring(4, 2) + "月";
                MasterGraduateCertNumber.Text = dt.Rows[0]["ssbyzsbh"].ToString();
                CombinedDegreeName.Text = dt.Rows[0]["zhxw"].ToString();
                CombinedEducation.Text=dt.Rows[0]["zhxl"].ToString();
                RegistrationNumber.Text = dt.Rows[0]["zcxh"].ToString();

                //报考信息
                UnitName.Text = System.Web.HttpUtility.HtmlEncode(cm.ExecuteScalar("select dwmc from zs_dwxx").ToString());
                // From here on, the values were already encoded in the DataTable and are copied
                // straight into the labels.
                ApplyMajorCode.Text = dt.Rows[0]["bkzydm"].ToString();
                ApplyCollege.Text = dt.Rows[0]["bkyx"].ToString();
                ApplyMajor.Text = dt.Rows[0]["bkzymc"].ToString();
                ApplyTutorName.Text = dt.Rows[0]["dsxm"].ToString();
                ApplyResearchDirection.Text = dt.Rows[0]["bkyjfx"].ToString();
                ExamMethod.Text = dt.Rows[0]["ksfs"].ToString();
                ApplyCategory.Text = dt.Rows[0]["bklb"].ToString();
                ExamPlanNumber.Text = dt.Rows[0]["zxjh"].ToString();
                CreditUnit.Text = dt.Rows[0]["dxwpdw"].ToString();
                ForeignLangCode.Text = dt.Rows[0]["wgym"].ToString();
                ForeignLangName.Text = dt.Rows[0]["wgymc"].ToString();
                ExtraSubjectCode1.Text = dt.Rows[0]["ywk1m"].ToString();
                ExtraSubjectName1.Text = dt.Rows[0]["ywk1mc"].ToString();
                ExtraSubjectName2.Text = dt.Rows[0]["ywk2mc"].ToString();
                ExtraSubjectCode2.Text = dt.Rows[0]["ywk2m"].ToString();



                //联系方式
                ContactAddress.Text = dt.Rows[0]["txdz"].ToString();
                ContactPostcode.Text = dt.Rows[0]["yzbm"].ToString();
                LandlinePhone.Text = dt.Rows[0]["lxdh"].ToString();
                MobilePhone.Text = dt.Rows[0]["yddh"].ToString();
                ContactEmail.Text = dt.Rows[0]["dzxx"].ToString();
            }
        }
        #endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must attach Page_Load before the Load event fires. Without it,
		/// BindData would never run and the page would show only its markup defaults.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// The base OnInit runs after the handler is attached, so the rest of the page life
			// cycle proceeds with Page_Load already wired.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
    }
}
