-- Admissions5: the stored procedures the pages call by name (Comm.ExecuteStored, "exec ..."), each
-- doing what its callers and its name say. Every parameter has a default, as some callers pass
-- fewer than others; '%' (or an empty value) in a college or examinee parameter means every one.
-- SQL Server (T-SQL).

-- ---------- system set-up ----------

-- systeminit: initialises the year @nd: the per-year settings (colleges, majors, research
-- directions, subjects, retest subjects, group quotas) that the year lacks are copied from the year
-- before.
CREATE PROCEDURE p_GzsInit_proc
	@nd varchar(10) = NULL
AS
	DECLARE @prev varchar(10);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SET @prev = CONVERT(varchar(10), CONVERT(int, @nd) - 1);
	IF NOT EXISTS (SELECT 1 FROM zs_ss_yxsh WHERE nd = @nd)
		INSERT INTO zs_ss_yxsh (nd, yxsh, yxmc, bz, jzgbrs, lxfs, nfsrs, nzjhnrs, nzsrs, yjdz, yjsms, yzbm, zsfzr, zsjhxds)
		SELECT @nd, yxsh, yxmc, bz, jzgbrs, lxfs, nfsrs, nzjhnrs, nzsrs, yjdz, yjsms, yzbm, zsfzr, zsjhxds FROM zs_ss_yxsh WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_zydm WHERE nd = @nd)
		INSERT INTO zs_ss_zydm (nd, yxsh, zydm, zymc, jc, jzgbrs, wpjf, zcjf)
		SELECT @nd, yxsh, zydm, zymc, jc, jzgbrs, wpjf, zcjf FROM zs_ss_zydm WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_yjfx WHERE nd = @nd)
		INSERT INTO zs_ss_yjfx (nd, yxsh, zydm, bkzydm, yjfxm, yjfxmc, tjbj)
		SELECT @nd, yxsh, zydm, bkzydm, yjfxm, yjfxmc, '0' FROM zs_ss_yjfx WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_kskm WHERE nd = @nd)
		INSERT INTO zs_ss_kskm (nd, kskmdm, dydm, kskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz)
		SELECT @nd, kskmdm, dydm, kskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz FROM zs_ss_kskm WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_tkkm WHERE nd = @nd)
		INSERT INTO zs_ss_tkkm (nd, kskmdm, kskmmc, mfz, xzbj, dkbj)
		SELECT @nd, kskmdm, kskmmc, mfz, xzbj, dkbj FROM zs_ss_tkkm WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_jcfskm WHERE nd = @nd)
		INSERT INTO zs_ss_jcfskm (nd, fskmdm, fskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz)
		SELECT @nd, fskmdm, fskmmc, mtyx, mfz, xzbj, dkbj, cksm, bz FROM zs_ss_jcfskm WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_zb WHERE nd = @nd)
		INSERT INTO zs_ss_zb (nd, yxsh, zbdm, zbmc) SELECT @nd, yxsh, zbdm, zbmc FROM zs_ss_zb WHERE nd = @prev;
	IF NOT EXISTS (SELECT 1 FROM zs_ss_zbzy WHERE nd = @nd)
		INSERT INTO zs_ss_zbzy (nd, yxsh, zbdm, zydm) SELECT @nd, yxsh, zbdm, zydm FROM zs_ss_zbzy WHERE nd = @prev;
GO

-- The functions each college may use (zs_ss_zykfsz: category lb, function gndm, in order xh; syzt '1'
-- in use, czzt '1' open for changes), as the pages ask for them by lb+gndm. Masters' functions are
-- the categories S1, S5, S6, doctoral ones B1.
CREATE PROCEDURE p_zykfsz_init
	@yxsh nvarchar(10),
	@lb nvarchar(2)
AS
	INSERT INTO zs_ss_zykfsz (yxsh, lb, gndm, xh, syzt, czzt)
	SELECT @yxsh, f.lb, f.gndm, f.xh, '1', '1'
	FROM (
		SELECT 'S1' AS lb, 'cksmwh' AS gndm, '01' AS xh UNION ALL SELECT 'S1', 'fscjlr_tms', '02' UNION ALL
		SELECT 'S1', 'yxyjfxwh', '03' UNION ALL SELECT 'S1', 'zsbdash', '04' UNION ALL
		SELECT 'S5', 'ksfscjlr', '01' UNION ALL SELECT 'S5', 'ksjscjlr', '02' UNION ALL SELECT 'S5', 'qdksfskm', '03' UNION ALL
		SELECT 'S5', 'sglrwxdr', '04' UNION ALL SELECT 'S5', 'yxfsbzwh', '05' UNION ALL SELECT 'S5', 'yxlqpmgzsz', '06' UNION ALL
		SELECT 'S5', 'yxxzkssj', '07' UNION ALL SELECT 'S6', 'ssnlqgl', '01' UNION ALL
		SELECT 'B1', 'bsnlqgl', '01' UNION ALL SELECT 'B1', 'fbfstz', '02' UNION ALL SELECT 'B1', 'fsmdqd', '03' UNION ALL
		SELECT 'B1', 'ksfscjlr', '04' UNION ALL SELECT 'B1', 'yxmlcjwh', '05' UNION ALL SELECT 'B1', 'yxxzkssj', '06' UNION ALL
		SELECT 'B1', 'yxyjfxwh', '07' UNION ALL SELECT 'B1', 'zsbdash', '08'
	) f
	WHERE LEFT(f.lb, 1) = @lb
		AND NOT EXISTS (SELECT 1 FROM zs_ss_zykfsz z WHERE z.yxsh = @yxsh AND z.lb = f.lb AND z.gndm = f.gndm);
GO

-- After colleges are added (dmwh_yx, dmwh_yx_bs): each masters' college of the current year gets the
-- masters' functions it lacks, each doctoral college the doctoral ones.
CREATE PROCEDURE p_zsgl_zykfszproc
AS
	DECLARE @yxsh nvarchar(10);
	SELECT @yxsh = MIN(yxsh) FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx);
	WHILE @yxsh IS NOT NULL
	BEGIN
		EXEC p_zykfsz_init @yxsh, 'S';
		SELECT @yxsh = MIN(yxsh) FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx) AND yxsh > @yxsh;
	END
	SELECT @yxsh = MIN(yxsh) FROM zs_bs_yxsh;
	WHILE @yxsh IS NOT NULL
	BEGIN
		EXEC p_zykfsz_init @yxsh, 'B';
		SELECT @yxsh = MIN(yxsh) FROM zs_bs_yxsh WHERE yxsh > @yxsh;
	END
GO

-- zykfsz: after a college's masters' functions are saved, the college holds every masters' function.
CREATE PROCEDURE p_zykfsz_ss_proc
	@yxsh nvarchar(10) = NULL
AS
	EXEC p_zykfsz_init @yxsh, 'S';
GO

-- zykfsz_bs: the same for a doctoral college.
CREATE PROCEDURE p_zykfsz_bs_proc
	@yxsh nvarchar(10) = NULL
AS
	EXEC p_zykfsz_init @yxsh, 'B';
GO

-- MajorManagePage (lb 1, masters) and MajorManagePage2 (lb 2, doctoral): takes the majors of the
-- college(s) (@yxsh, '%' for every one) from the subject catalogue (py_xs_zy, py_zy) into the current
-- year's majors, those not there yet.
CREATE PROCEDURE p_zsml_cxhqzy_proc
	@lb varchar(2) = '1',
	@yxsh varchar(10) = '%'
AS
	IF @lb = '2'
		INSERT INTO zs_bs_zydm (yxsh, zydm, zymc)
		SELECT DISTINCT x.xsbh, x.zydm, z.mc FROM py_xs_zy x JOIN py_zy z ON z.zydm = x.zydm
		WHERE x.xsbh LIKE ISNULL(@yxsh, '%') AND x.xsbh IN (SELECT yxsh FROM zs_bs_yxsh)
			AND NOT EXISTS (SELECT 1 FROM zs_bs_zydm d WHERE d.yxsh = x.xsbh AND d.zydm = x.zydm);
	ELSE
		INSERT INTO zs_ss_zydm (nd, yxsh, zydm, zymc)
		SELECT DISTINCT (SELECT zsnd FROM zs_dwxx), x.xsbh, x.zydm, z.mc FROM py_xs_zy x JOIN py_zy z ON z.zydm = x.zydm
		WHERE x.xsbh LIKE ISNULL(@yxsh, '%') AND x.xsbh IN (SELECT yxsh FROM zs_ss_yxsh WHERE nd = (SELECT zsnd FROM zs_dwxx))
			AND NOT EXISTS (SELECT 1 FROM zs_ss_zydm d WHERE d.nd = (SELECT zsnd FROM zs_dwxx) AND d.yxsh = x.xsbh AND d.zydm = x.zydm);
GO

-- TutorInfoPage: the masters' supervisors (zs_dsxx) with their college and major.
CREATE PROCEDURE p_zs_dshq_proc
AS
	SELECT dsbh, dsxm, yxsh, zydm, dslb AS dssx FROM zs_dsxx ORDER BY yxsh, zydm, dsbh;
GO

-- dmwh_dsxx_bs: the doctoral supervisors (zs_bs_dsxx).
CREATE PROCEDURE p_zs_dshq_bs_proc
AS
	SELECT dsbh, dsxm, yxsh, zydm, dssx FROM zs_bs_dsxx ORDER BY yxsh, zydm, dsbh;
GO

-- zsml_ss, dsxxcx_ss: the masters' supervisors of the college(s) with their major's name.
CREATE PROCEDURE p_zsml_dsxxcx_proc
	@yxsh varchar(10) = '%'
AS
	SELECT d.yxsh, y.yxmc, d.zydm, z.zymc, d.dsbh, d.dsxm, d.dslb
	FROM zs_dsxx d
		LEFT JOIN zs_ss_yxsh y ON y.yxsh = d.yxsh AND y.nd = (SELECT zsnd FROM zs_dwxx)
		LEFT JOIN zs_ss_zydm z ON z.yxsh = d.yxsh AND z.zydm = d.zydm AND z.nd = (SELECT zsnd FROM zs_dwxx)
	WHERE d.yxsh LIKE ISNULL(NULLIF(@yxsh, ''), '%')
	ORDER BY d.yxsh, d.zydm, d.dsbh;
GO

-- ---------- enrolment ----------

-- ReprintTicketPage: gives the year's registrations their examinee numbers (ksbh, printed on the
-- admission ticket), 15 characters: the school's code (zs_dwxx.dwdm), the last digit of the year,
-- the registration point (@bmgz '2', numbering within each point; else the school's code again, as
-- the page's own numbering does) and a running number; @pxfs orders by college, major and name (1),
-- by college, major, registration point and name (2) or by registration point first (3); @kslb '2'
-- numbers the recommended (ksfsm 22), '1' the others; @lb '1' numbers them all again, '2' only
-- those without a number.
CREATE PROCEDURE p_zs_sbm_tozkz
	@nd varchar(10) = NULL,
	@bmgz varchar(2) = '1',
	@pxfs varchar(2) = '1',
	@kslb varchar(2) = '1',
	@lb varchar(2) = '2'
AS
	DECLARE @bmh nvarchar(100), @bmddm nvarchar(100), @n int, @last nvarchar(100), @head nvarchar(20), @dwdm nvarchar(20);
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT @dwdm = ISNULL(dwdm, '') FROM zs_dwxx;
	IF @lb = '1'
		UPDATE zs_sbm SET ksbh = NULL WHERE nd = @nd AND ((@kslb = '2' AND ksfsm = '22') OR (@kslb <> '2' AND ISNULL(ksfsm, '') <> '22'));
	SELECT bmh, ISNULL(bmddm, '') AS bmddm,
		CASE @pxfs WHEN '3' THEN ISNULL(bmddm, '') + ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(xm, '')
			WHEN '2' THEN ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(bmddm, '') + ISNULL(xm, '')
			ELSE ISNULL(ksfsm, '') + ISNULL(yxsm, '') + ISNULL(bkzydm, '') + ISNULL(xm, '') END + bmh AS px
	INTO #t
	FROM zs_sbm
	WHERE nd = @nd AND ISNULL(ksbh, '') = '' AND ((@kslb = '2' AND ksfsm = '22') OR (@kslb <> '2' AND ISNULL(ksfsm, '') <> '22'));
	SET @n = 0;
	SET @last = NULL;
	SELECT TOP 1 @bmh = bmh, @bmddm = bmddm FROM #t ORDER BY CASE WHEN @bmgz = '2' THEN bmddm ELSE '' END, px;
	WHILE @@ROWCOUNT > 0
	BEGIN
		IF @bmgz = '2' AND (@last IS NULL OR @last <> @bmddm)
			SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(ksbh, 4))), 0) FROM zs_sbm WHERE nd = @nd AND ksbh LIKE @dwdm + RIGHT(@nd, 1) + @bmddm + '%' AND LEN(ksbh) = 15;
		ELSE IF @last IS NULL
			SELECT @n = ISNULL(MAX(CONVERT(int, RIGHT(ksbh, 4))), 0) FROM zs_sbm WHERE nd = @nd AND ksbh LIKE @dwdm + RIGHT(@nd, 1) + @dwdm + '%' AND LEN(ksbh) = 15;
		SET @last = @bmddm;
		SET @n = @n + 1;
		SET @head = @dwdm + RIGHT(@nd, 1) + CASE WHEN @bmgz = '2' THEN @bmddm ELSE @dwdm END;
		UPDATE zs_sbm SET ksbh = @head + RIGHT('000000000000000' + CONVERT(varchar(10), @n), 15 - LEN(@head))
			WHERE nd = @nd AND bmh = @bmh;
		DELETE FROM #t WHERE bmh = @bmh;
		SELECT TOP 1 @bmh = bmh, @bmddm = bmddm FROM #t ORDER BY CASE WHEN @bmgz = '2' THEN bmddm ELSE '' END, px;
	END
	DROP TABLE #t;
GO

-- ---------- doctoral online registration ----------

-- bmxxedit2: the exam subjects an applicant of the college, major, research direction and
-- supervisor chooses from (zs_bs_kmcj, their names from zs_bs_kskm), each as "code name".
CREATE PROCEDURE p_bswb_kmxz_proc
	@yxsh nvarchar(10) = NULL,
	@zydm nvarchar(10) = NULL,
	@yjfxm nvarchar(10) = NULL,
	@dsbh nvarchar(20) = NULL,
	@userid nvarchar(20) = NULL
AS
	SELECT DISTINCT k.kskmdm + ' ' + ISNULL(s.kskmmc, '') AS km
	FROM zs_bs_kmcj k LEFT JOIN zs_bs_kskm s ON s.kskmdm = k.kskmdm
	WHERE k.yxsh = RTRIM(@yxsh) AND k.zydm = RTRIM(@zydm)
		AND (ISNULL(RTRIM(@yjfxm), '') = '' OR k.yjfxdm = RTRIM(@yjfxm))
		AND (ISNULL(RTRIM(@dsbh), '') = '' OR k.dsbh = RTRIM(@dsbh))
	ORDER BY 1;
GO

-- ---------- scores ----------

-- ScoreImportPage: takes the imported public-subject scores of the year (zs_ss_ggkcj: politics,
-- foreign language, the two subject papers) into the subject scores (zs_ss_cscj), by the subject codes
-- of each applicant's registration (zs_sbm).
CREATE PROCEDURE p_ss_ggkcjdr_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	DELETE FROM zs_ss_cscj WHERE nd = @nd AND EXISTS (SELECT 1 FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh
		WHERE g.nd = @nd AND g.ksbh = zs_ss_cscj.ksbh AND zs_ss_cscj.kskmdm IN (s.zzllm, s.wgym, s.ywk1m, s.ywk2m));
	INSERT INTO zs_ss_cscj (nd, ksbh, kskmdm, cj, dydm)
		SELECT g.nd, g.ksbh, s.zzllm, g.zzll, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.zzllm) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.zzllm, '') <> '' AND g.zzll IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.wgym, g.wgy, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.wgym) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.wgym, '') <> '' AND g.wgy IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.ywk1m, g.ywk1, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.ywk1m) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.ywk1m, '') <> '' AND g.ywk1 IS NOT NULL
		UNION ALL
		SELECT g.nd, g.ksbh, s.ywk2m, g.ywk2, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = g.nd AND kskmdm = s.ywk2m) FROM zs_ss_ggkcj g JOIN zs_sbm s ON s.nd = g.nd AND s.ksbh = g.ksbh WHERE g.nd = @nd AND ISNULL(s.ywk2m, '') <> '' AND g.ywk2 IS NOT NULL;
GO

-- cscjkdr_ss: takes the imported score lists of the year (zs_ss_cscjtmp: each applicant's four
-- subject codes and scores) into the subject scores (zs_ss_cscj).
CREATE PROCEDURE p_ss_cscjdr_proc
	@nd varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	DELETE FROM zs_ss_cscj WHERE nd = @nd AND EXISTS (SELECT 1 FROM zs_ss_cscjtmp t
		WHERE t.nd = @nd AND t.ksbh = zs_ss_cscj.ksbh AND zs_ss_cscj.kskmdm IN (t.zzllm, t.wgym, t.ywk1m, t.ywk2m));
	INSERT INTO zs_ss_cscj (nd, ksbh, kskmdm, cj, dydm)
		SELECT nd, ksbh, zzllm, zzll, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.zzllm) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(zzllm, '') <> '' AND zzll IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, wgym, wgy, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.wgym) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(wgym, '') <> '' AND wgy IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, ywk1m, ywk1, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.ywk1m) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(ywk1m, '') <> '' AND ywk1 IS NOT NULL
		UNION ALL
		SELECT nd, ksbh, ywk2m, ywk2, (SELECT TOP 1 dydm FROM v_ss_kskm WHERE nd = t.nd AND kskmdm = t.ywk2m) FROM zs_ss_cscjtmp t WHERE nd = @nd AND ISNULL(ywk2m, '') <> '' AND ywk2 IS NOT NULL;
GO

-- ScoreDistributionPage, dydkcjtjb_ss_print: per masters' subject of the year whose full score is
-- @mfz (empty: every one), the examinees, the average, those passing (60% of the full score), the
-- pass rate and the examinees in each fifth of the full score (fs1drs lowest .. fs5drs highest).
CREATE PROCEDURE p_ss_dydkcjtjb
	@nd varchar(10) = NULL,
	@mfz varchar(10) = NULL
AS
	IF ISNULL(@nd, '') = '' SELECT @nd = zsnd FROM zs_dwxx;
	SELECT k.kskmdm + ' ' + k.kskmmc AS kskm, k.mfz,
		COUNT(c.ksbh) AS ksrs,
		CONVERT(decimal(10, 2), AVG(CASE WHEN c.cj >= 0 THEN c.cj END)) AS pjf,
		SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) AS jgrs,
		CASE WHEN COUNT(c.ksbh) = 0 THEN 0 ELSE CONVERT(decimal(10, 2), 100.0 * SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) / COUNT(c.ksbh)) END AS jgl,
		SUM(CASE WHEN c.cj >= 0 AND c.cj < k.mfz * 0.2 THEN 1 ELSE 0 END) AS fs1drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.2 AND c.cj < k.mfz * 0.4 THEN 1 ELSE 0 END) AS fs2drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.4 AND c.cj < k.mfz * 0.6 THEN 1 ELSE 0 END) AS fs3drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.6 AND c.cj < k.mfz * 0.8 THEN 1 ELSE 0 END) AS fs4drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.8 THEN 1 ELSE 0 END) AS fs5drs
	FROM v_ss_kskm k LEFT JOIN zs_ss_cscj c ON c.nd = k.nd AND c.kskmdm = k.kskmdm
	WHERE k.nd = @nd AND (ISNULL(@mfz, '') = '' OR k.mfz = CONVERT(decimal(10, 2), @mfz))
	GROUP BY k.kskmdm, k.kskmmc, k.mfz
	ORDER BY k.kskmdm;
GO

-- SubjectScoreSummaryPage, dydkcjtjb_bs_print: the same for the doctoral subjects (zs_bs_kskm).
CREATE PROCEDURE p_bs_dydkcjtjb
	@nd varchar(10) = NULL,
	@mfz varchar(10) = NULL
AS
	SELECT k.kskmdm + ' ' + k.kskmmc AS kskm, k.mfz,
		COUNT(c.ksbh) AS ksrs,
		CONVERT(decimal(10, 2), AVG(CASE WHEN c.cj >= 0 THEN c.cj END)) AS pjf,
		SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) AS jgrs,
		CASE WHEN COUNT(c.ksbh) = 0 THEN 0 ELSE CONVERT(decimal(10, 2), 100.0 * SUM(CASE WHEN c.cj >= k.mfz * 0.6 THEN 1 ELSE 0 END) / COUNT(c.ksbh)) END AS jgl,
		SUM(CASE WHEN c.cj >= 0 AND c.cj < k.mfz * 0.25 THEN 1 ELSE 0 END) AS fs1drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.25 AND c.cj < k.mfz * 0.5 THEN 1 ELSE 0 END) AS fs2drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.5 AND c.cj < k.mfz * 0.75 THEN 1 ELSE 0 END) AS fs3drs,
		SUM(CASE WHEN c.cj >= k.mfz * 0.75 THEN 1 ELSE 0 END) AS fs4drs
	FROM zs_bs_kskm k LEFT JOIN zs_bs_cscj c ON c.kskmdm = k.kskmdm
	WHERE ISNULL(@mfz, '') = '' OR k.mfz = CONVERT(decimal(10, 2), @mfz)
	GROUP BY k.kskmdm, k.kskmmc, k.mfz
	ORDER BY k.kskmdm;
GO

-- MultiGridPagerPage: the masters' subject scores checked in three ways (three result sets): scores
-- without a registration, registrations of subjects without a score, and scores above the full score.
CREATE PROCEDURE p_kmcjjd_ss_proc
AS
	DECLARE @nd varchar(10);
	SELECT @nd = zsnd FROM zs_dwxx;
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_ss_cscj c WHERE c.nd = @nd AND NOT EXISTS (SELECT 1 FROM zs_sbm s WHERE s.nd = c.nd AND s.ksbh = c.ksbh) ORDER BY c.ksbh;
	SELECT s.ksbh, s.xm, s.ywk1m AS kskmdm FROM zs_sbm s WHERE s.nd = @nd AND ISNULL(s.ywk1m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.ywk1m)
		UNION ALL
		SELECT s.ksbh, s.xm, s.ywk2m FROM zs_sbm s WHERE s.nd = @nd AND ISNULL(s.ywk2m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_ss_cscj c WHERE c.nd = s.nd AND c.ksbh = s.ksbh AND c.kskmdm = s.ywk2m)
		ORDER BY 1;
	SELECT c.ksbh, c.kskmdm, c.cj, k.mfz FROM zs_ss_cscj c JOIN v_ss_kskm k ON k.nd = c.nd AND k.kskmdm = c.kskmdm WHERE c.nd = @nd AND c.cj > k.mfz ORDER BY c.ksbh;
GO

-- PagedDataPage: the same checks of the doctoral subject scores.
CREATE PROCEDURE p_kmcjjd_bs_proc
AS
	SELECT c.ksbh, c.kskmdm, c.cj FROM zs_bs_cscj c WHERE NOT EXISTS (SELECT 1 FROM zs_bbk b WHERE b.ksbh = c.ksbh) ORDER BY c.ksbh;
	SELECT b.ksbh, b.xm, b.ywk1m AS kskmdm FROM zs_bbk b WHERE ISNULL(b.ywk1m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND c.kskmdm = b.ywk1m)
		UNION ALL
		SELECT b.ksbh, b.xm, b.ywk2m FROM zs_bbk b WHERE ISNULL(b.ywk2m, '') <> '' AND NOT EXISTS (SELECT 1 FROM zs_bs_cscj c WHERE c.ksbh = b.ksbh AND c.kskmdm = b.ywk2m)
		ORDER BY 1;
	SELECT c.ksbh, c.kskmdm, c.cj, k.mfz FROM zs_bs_cscj c JOIN zs_bs_kskm k ON k.kskmdm = c.kskmdm WHERE c.cj > k.mfz ORDER BY c.ksbh;
GO
